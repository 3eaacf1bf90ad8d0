/*
 * Client proxy for the SOAP operation usws_fwbcheckbadge_Run, offered both as a blocking call and
 * as a Begin/End asynchronous pair built on SoapHttpClientProtocol. Both forms hand six strings,
 * in a fixed order, to the base class. The base class serializes them into a wrapped literal
 * request, sends it to the inherited Url, and returns the reply's values as an object array.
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
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbcheckbadgeWSPortBinding", Namespace="http://usws_fwbcheckbadge.ws.localhost/")]
    public class usws_fwbcheckbadgeWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// An empty action string sends an empty SOAPAction header. In wrapped literal style each
        /// argument becomes a child element named after its C# parameter, so renaming a parameter
        /// changes what goes on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbcheckbadge.ws.localhost/", ResponseNamespace="http://usws_fwbcheckbadge.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbcheckbadge_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDTICKET) {
            // Array order must match parameter order, because each value is sent under the element
            // name of the parameter in the same position. A SOAP fault reaches the caller as an
            // exception, not as a return value.
            object[] results = this.Invoke("usws_fwbcheckbadge_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDTICKET});
            // The operation declares one return element, named return, so the reply array holds it
            // at index zero.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbcheckbadge_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDTICKET, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("usws_fwbcheckbadge_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDTICKET}, callback, asyncState);
        }
        
        public string Endusws_fwbcheckbadge_Run(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call begun by Beginusws_fwbcheckbadge_Run and rethrows any
            // failure from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
