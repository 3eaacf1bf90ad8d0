/*
 * Sends one SOAP request made of five strings (user name, password, company, pOLDPIN and pNEWPIN)
 * and returns the single string found in the reply's return element. usws_bchangepin_Run does this
 * blocking. The Begin/End pair splits the same call in two and names the same operation, so the
 * attributes on the blocking method shape the message for all three. Warning 1591, about public
 * members without XML comments, stays off until the restore after the namespace.
 */
#pragma warning disable 1591

namespace ERMMobile {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these calls, and the binding attribute
    /// names the WSDL binding and namespace this class speaks.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_bchangepinWSPortBinding", Namespace="http://usws_bchangepin.ws.localhost/")]
    public class usws_bchangepinWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each parameter becomes an element named after it inside the operation element, so
        /// pOLDPIN and pNEWPIN must keep these names.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_bchangepin.ws.localhost/", ResponseNamespace="http://usws_bchangepin.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_bchangepin_Run(string m_UserName, string m_Password, string m_Company, string pOLDPIN, string pNEWPIN) {
            // Invoke finds the attributes above by this string, so it must equal the method's own
            // name. The five values are paired with parameters by position, so their order must
            // follow the signature.
            object[] results = this.Invoke("usws_bchangepin_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pOLDPIN,
                        pNEWPIN});
            // A SOAP fault is thrown by Invoke as a SoapException before this line runs; otherwise
            // results[0] holds the return element.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without waiting for the reply. The callback runs when it
        /// completes, and asyncState comes back as the AsyncState of the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult Beginusws_bchangepin_Run(string m_UserName, string m_Password, string m_Company, string pOLDPIN, string pNEWPIN, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("usws_bchangepin_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pOLDPIN,
                        pNEWPIN}, callback, asyncState);
        }
        
        public string Endusws_bchangepin_Run(System.IAsyncResult asyncResult) {
            // EndInvoke must get the IAsyncResult from Beginusws_bchangepin_Run. It waits if the
            // call is still running and rethrows any fault or transport error raised during it.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
