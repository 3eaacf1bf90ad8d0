/*
 * Client proxy for the SOAP operation htws_fgetemployees_Run, usable as a blocking call or as a
 * Begin/End asynchronous pair. Seven strings, including a language code and a date, are forwarded
 * to SoapHttpClientProtocol. That class sends them as a wrapped literal request to the inherited
 * Url and returns the single return element as a string.
 */
namespace GTLTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// The debugger steps over this class's members. Operations below use the binding name and
    /// namespace declared here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "htws_fgetemployeesWSPortBinding", Namespace = "http://htws_fgetemployees.ws.localhost/")]
    public class htws_fgetemployeesWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each parameter name becomes an XML element name inside the wrapper, so these names have
        /// to match the service's schema exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetemployees.ws.localhost/", ResponseNamespace="http://htws_fgetemployees.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetemployees_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE) {
            // pDATE and pLANG go out exactly as the caller wrote them. The proxy applies no date
            // or culture formatting.
            object[] results = this.Invoke("htws_fgetemployees_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE});
            // The reply array has one entry, the return element, at index zero.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the same seven strings plus callback and state, nine arguments in all. The
        /// IAsyncResult it returns is the only link to Endhtws_fgetemployees_Run.
        /// </summary>
        public System.IAsyncResult Beginhtws_fgetemployees_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("htws_fgetemployees_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE}, callback, asyncState);
        }
        
        public string Endhtws_fgetemployees_Run(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any transport or SOAP fault raised by the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
