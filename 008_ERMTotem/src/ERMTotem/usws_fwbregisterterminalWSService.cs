/*
 * Sends one SOAP request with the caller's user name, password and company plus pANMACTER,
 * pIDSYSTEM, pRegisterInfo and pTPDEVICE, and returns the string carried in the reply's return
 * element. usws_fwbregisterterminal_Run does this blocking. Beginusws_fwbregisterterminal_Run and
 * Endusws_fwbregisterterminal_Run split the same call into start and finish. Both use the
 * operation name of the blocking method, so its attributes describe the message for all three.
 */
#pragma warning disable 1591

namespace ERMTotem {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The binding name and namespace here identify the WSDL binding. DebuggerStepThrough keeps the
    /// debugger from stepping into these calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbregisterterminalWSPortBinding", Namespace="http://usws_fwbregisterterminal.ws.localhost/")]
    public class usws_fwbregisterterminalWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped literal style names each element inside the operation element after its
        /// parameter, so renaming pRegisterInfo or pTPDEVICE changes the request sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbregisterterminal.ws.localhost/", ResponseNamespace="http://usws_fwbregisterterminal.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbregisterterminal_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pRegisterInfo, string pTPDEVICE) {
            // This string must stay equal to the method name, because Invoke uses it to find the
            // attributes. The seven values must follow the signature order: all are strings, so
            // swapping two still compiles but sends each value under the other's element.
            object[] results = this.Invoke("usws_fwbregisterterminal_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pRegisterInfo,
                        pTPDEVICE});
            // results[0] is the return element read as a string; SOAP faults never reach here,
            // since Invoke throws them.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbregisterterminal_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pRegisterInfo, string pTPDEVICE, System.AsyncCallback callback, object asyncState) {
            // Does not wait for the reply. Pass the returned IAsyncResult to
            // Endusws_fwbregisterterminal_Run, once, to collect the string.
            return this.BeginInvoke("usws_fwbregisterterminal_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pRegisterInfo,
                        pTPDEVICE}, callback, asyncState);
        }
        
        public string Endusws_fwbregisterterminal_Run(System.IAsyncResult asyncResult) {
            // Blocks until the matching call finishes and rethrows any error it hit.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
