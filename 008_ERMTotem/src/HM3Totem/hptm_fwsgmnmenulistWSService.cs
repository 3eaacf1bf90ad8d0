/*
 * Calls one remote SOAP operation with seven strings, including a language code and pGmnCode, and
 * returns the string reply. The synchronous method and the Begin/End pair share one argument
 * order, and the inherited protocol serializes the values into a wrapped literal request and
 * parses the response. The endpoint is the inherited Url, which the caller must set before
 * calling.
 */
#pragma warning disable 1591

namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Without a constructor or default Url, each instance needs its endpoint assigned first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgmnmenulistWSPortBinding", Namespace="http://hptm_fwsgmnmenulist.ws.localhost/")]
    public class hptm_fwsgmnmenulistWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The server must use the same request and response namespaces, or neither side will
        /// recognize the other's element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgmnmenulist.ws.localhost/", ResponseNamespace="http://hptm_fwsgmnmenulist.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgmnmenulist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode) {
            // The seven values are matched to parameters by position, so their order must not
            // change.
            object[] results = this.Invoke("hptm_fwsgmnmenulist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhptm_fwsgmnmenulist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke looks the operation up by this string, so it must stay equal to the
            // synchronous method's name.
            return this.BeginInvoke("hptm_fwsgmnmenulist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode}, callback, asyncState);
        }
        
        public string Endhptm_fwsgmnmenulist_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any fault or network error from the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
