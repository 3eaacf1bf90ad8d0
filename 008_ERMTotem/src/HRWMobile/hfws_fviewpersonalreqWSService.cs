/*
 * Sends one SOAP request with user name, password, company, pDateStart, pDateEnd and pTipologia,
 * and returns the string in the reply's return element. The blocking method and the Begin/End pair
 * name the same operation, so the blocking method's attributes describe all three.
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
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fviewpersonalreqWSPortBinding", Namespace="http://hfws_fviewpersonalreq.ws.localhost/")]
    public class hfws_fviewpersonalreqWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fviewpersonalreq.ws.localhost/", ResponseNamespace="http://hfws_fviewpersonalreq.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fviewpersonalreq_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd, string pTipologia) {
            // Invoke needs this name to equal the method's to find its attributes. The six values
            // are paired with parameters by position, so swapping pDateStart and pDateEnd here
            // would still compile but send them under each other's names.
            object[] results = this.Invoke("hfws_fviewpersonalreq_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd,
                        pTipologia});
            // Only reached on a parsed reply; faults throw from Invoke as a SoapException.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Does not wait; the result comes back through Endhfws_fviewpersonalreq_Run.
        /// </summary>
        public System.IAsyncResult Beginhfws_fviewpersonalreq_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd, string pTipologia, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hfws_fviewpersonalreq_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd,
                        pTipologia}, callback, asyncState);
        }
        
        public string Endhfws_fviewpersonalreq_Run(System.IAsyncResult asyncResult) {
            // Waits for the call begun with this IAsyncResult and rethrows any fault or transport
            // error.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
