/*
 * Sends one SOAP request with user name, password, company, pMonthStart and pMonthEnd, and returns
 * the string in the reply's return element. A blocking method and a Begin/End pair all name the
 * same operation.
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
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fgetanomaliesWSPortBinding", Namespace="http://hfws_fgetanomalies.ws.localhost/")]
    public class hfws_fgetanomaliesWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fgetanomalies.ws.localhost/", ResponseNamespace="http://hfws_fgetanomalies.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fgetanomalies_Run(string m_UserName, string m_Password, string m_Company, string pMonthStart, string pMonthEnd) {
            // Invoke looks up the attributes by this name, so it must equal the method name. The
            // two month values follow the credentials in signature order.
            object[] results = this.Invoke("hfws_fgetanomalies_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pMonthStart,
                        pMonthEnd});
            // Faults are thrown by Invoke as a SoapException, so this only returns a parsed reply.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends without blocking; the callback runs on completion, carrying asyncState in the
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult Beginhfws_fgetanomalies_Run(string m_UserName, string m_Password, string m_Company, string pMonthStart, string pMonthEnd, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hfws_fgetanomalies_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pMonthStart,
                        pMonthEnd}, callback, asyncState);
        }
        
        public string Endhfws_fgetanomalies_Run(System.IAsyncResult asyncResult) {
            // Must get the IAsyncResult from Beginhfws_fgetanomalies_Run; it waits and rethrows
            // any error from that call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
