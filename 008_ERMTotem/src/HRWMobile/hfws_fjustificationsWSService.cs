/*
 * Sends one SOAP request holding only user name, password and company, and returns the string in
 * the reply's return element. The Begin/End pair names the blocking method's operation.
 */
#pragma warning disable 1591

namespace HRWMobile {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fjustificationsWSPortBinding", Namespace="http://hfws_fjustifications.ws.localhost/")]
    public class hfws_fjustificationsWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fjustifications.ws.localhost/", ResponseNamespace="http://hfws_fjustifications.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fjustifications_Run(string m_UserName, string m_Password, string m_Company) {
            // The name must match the method's own so Invoke can find its attributes. The three
            // values go in signature order.
            object[] results = this.Invoke("hfws_fjustifications_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company});
            // results[0] is the return element; a fault would already have thrown from Invoke.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the three-field request without waiting for the reply.
        /// </summary>
        public System.IAsyncResult Beginhfws_fjustifications_Run(string m_UserName, string m_Password, string m_Company, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hfws_fjustifications_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company}, callback, asyncState);
        }
        
        public string Endhfws_fjustifications_Run(System.IAsyncResult asyncResult) {
            // Blocks until the matching call completes and rethrows any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
