/*
 * Client proxy for the SOAP operation hptm_fwsgetdishlist_Run, exposed as a blocking call and as a
 * Begin/End asynchronous pair over SoapHttpClientProtocol. Thirteen string arguments are packed in
 * declaration order and serialized into a wrapped literal request sent to the inherited Url.
 * Besides the login values, they carry a language, several codes, two identifiers and a date. The
 * reply's return element is cast to string and handed back unchanged.
 */
namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// The debugger steps over these members. The binding attribute fixes the port binding name and
    /// namespace used by the operation below.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetdishlistWSPortBinding", Namespace="http://hptm_fwsgetdishlist.ws.localhost/")]
    public class hptm_fwsgetdishlistWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Because element names come from parameter names and XML names are case sensitive, this
        /// operation sends pDate in that casing, not pDATE.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetdishlist.ws.localhost/", ResponseNamespace="http://hptm_fwsgetdishlist.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetdishlist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pRuleCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate) {
            // Thirteen values matched by position to the thirteen parameters. Reordering them
            // sends values under the wrong elements.
            object[] results = this.Invoke("hptm_fwsgetdishlist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pRuleCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate});
            // The one return element arrives as the first and only array entry.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes fifteen arguments: the thirteen strings, a completion callback and a state object
        /// returned via AsyncState.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgetdishlist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pRuleCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hptm_fwsgetdishlist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pRuleCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate}, callback, asyncState);
        }
        
        public string Endhptm_fwsgetdishlist_Run(System.IAsyncResult asyncResult) {
            // Pairs with Beginhptm_fwsgetdishlist_Run through the IAsyncResult, waits for the
            // reply, and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
