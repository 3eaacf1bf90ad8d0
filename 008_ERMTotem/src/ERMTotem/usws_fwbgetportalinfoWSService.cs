/*
 * Proxies one SOAP operation that takes five strings and returns a string. The blocking method and
 * the Begin/End pair build the same ordered argument array, and the inherited protocol serializes
 * it, posts it to the instance's Url and parses the reply. The caller must set Url first, because
 * the class assigns none.
 */
#pragma warning disable 1591

namespace ERMTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The binding name and namespace here must agree with the service description the server
    /// publishes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbgetportalinfoWSPortBinding", Namespace="http://usws_fwbgetportalinfo.ws.localhost/")]
    public class usws_fwbgetportalinfoWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbgetportalinfo.ws.localhost/", ResponseNamespace="http://usws_fwbgetportalinfo.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbgetportalinfo_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM) {
            // The serializer maps these values to parameters by position, so their order must
            // match the signature.
            object[] results = this.Invoke("usws_fwbgetportalinfo_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbgetportalinfo_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke resolves the operation by this name, so renaming the synchronous method
            // would break it.
            return this.BeginInvoke("usws_fwbgetportalinfo_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM}, callback, asyncState);
        }
        
        public string Endusws_fwbgetportalinfo_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any SOAP fault or network error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
