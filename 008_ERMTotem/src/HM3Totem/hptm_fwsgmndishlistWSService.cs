/*
 * Client proxy for the SOAP operation hptm_fwsgmndishlist_Run, callable synchronously or through a
 * Begin/End asynchronous pair. Each form forwards seven strings, ending with a language and a
 * single code, to SoapHttpClientProtocol. That class builds a wrapped literal request for the
 * inherited Url and returns the reply's values, of which the first is cast to string.
 */
namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgmndishlistWSPortBinding", Namespace="http://hptm_fwsgmndishlist.ws.localhost/")]
    public class hptm_fwsgmndishlistWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Empty SOAPAction. Request and reply elements sit in the same namespace as the binding,
        /// and the result element is named return.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgmndishlist.ws.localhost/", ResponseNamespace="http://hptm_fwsgmndishlist.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgmndishlist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode) {
            // Seven entries in parameter order, each serialized under the name of the parameter in
            // the same position.
            object[] results = this.Invoke("hptm_fwsgmndishlist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode});
            // Index zero holds the only declared return value.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The callback fires when the reply arrives. The returned IAsyncResult, carrying
        /// asyncState, must go to Endhptm_fwsgmndishlist_Run.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgmndishlist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hptm_fwsgmndishlist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the asynchronous call completes and rethrows any fault it raised.
        /// </summary>
        public string Endhptm_fwsgmndishlist_Run(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
