/*
 * Client proxy for the SOAP operation usws_fwbpendingnotifylist_Run, with a synchronous method and
 * a Begin/End asynchronous pair. Every form forwards five strings to the inherited Invoke
 * machinery, which builds a document/literal wrapped request for the inherited Url. The proxy
 * hands the reply back as the raw string from the return element and does not parse it.
 */
namespace ERMTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbpendingnotifylistWSPortBinding", Namespace="http://usws_fwbpendingnotifylist.ws.localhost/")]
    public class usws_fwbpendingnotifylistWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Request and response elements are both qualified with the same namespace as the binding.
        /// An empty SOAPAction is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbpendingnotifylist.ws.localhost/", ResponseNamespace="http://usws_fwbpendingnotifylist.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbpendingnotifylist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM) {
            // Five values, positionally matched to the five parameters. Swapping two entries sends
            // each value under the other's element name.
            object[] results = this.Invoke("usws_fwbpendingnotifylist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The callback runs when the reply arrives, and asyncState comes back through the returned
        /// IAsyncResult's AsyncState. That IAsyncResult must be passed to
        /// Endusws_fwbpendingnotifylist_Run.
        /// </summary>
        public System.IAsyncResult Beginusws_fwbpendingnotifylist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("usws_fwbpendingnotifylist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM}, callback, asyncState);
        }
        
        public string Endusws_fwbpendingnotifylist_Run(System.IAsyncResult asyncResult) {
            // Blocks until the asynchronous call finishes, then yields the same one-entry array as
            // the synchronous path.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
