/*
 * Exposes one remote SOAP operation taking seven strings, the last a date passed as text, and
 * returns its string result. The synchronous call and the Begin/End pair build the same ordered
 * argument array, and the base class serializes it, posts it to the instance's Url and parses the
 * reply. pDATE is sent exactly as given, so the caller must format it the way the server expects.
 * The caller must set Url, because the class assigns none.
 */
#pragma warning disable 1591

namespace GTLTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The binding name and namespace must match those the server publishes for this service.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fgetentityattributionsWSPortBinding", Namespace="http://htws_fgetentityattributions.ws.localhost/")]
    public class htws_fgetentityattributionsWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetentityattributions.ws.localhost/", ResponseNamespace="http://htws_fgetentityattributions.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetentityattributions_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE) {
            // The values are sent in this order and paired with parameters by position, so the
            // order must match the signature.
            object[] results = this.Invoke("htws_fgetentityattributions_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE});
            // If the reply carries no return element, the cast gives null instead of throwing.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhtws_fgetentityattributions_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke resolves the operation from this name string, which has to match the
            // synchronous method.
            return this.BeginInvoke("htws_fgetentityattributions_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE}, callback, asyncState);
        }
        
        public string Endhtws_fgetentityattributions_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any fault raised while the call ran.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
