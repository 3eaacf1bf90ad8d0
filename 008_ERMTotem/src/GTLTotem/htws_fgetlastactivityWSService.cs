/*
 * Client proxy for the SOAP operation htws_fgetlastactivity_Run, with a blocking method and a
 * Begin/End asynchronous pair. Ten strings identify the caller, company, employee, date and time,
 * and are passed in fixed order to SoapHttpClientProtocol. That class serializes them as a wrapped
 * literal request to the inherited Url. The reply's return element comes back uncast in an object
 * array, and each method converts it to string.
 */
namespace GTLTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "htws_fgetlastactivityWSPortBinding", Namespace = "http://htws_fgetlastactivity.ws.localhost/")]
    public class htws_fgetlastactivityWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped style puts the ten values inside one element named htws_fgetlastactivity_Run in
        /// the request namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetlastactivity.ws.localhost/", ResponseNamespace="http://htws_fgetlastactivity.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetlastactivity_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME) {
            // Ten entries, one per parameter, in declaration order. Position decides which element
            // name each value is sent under.
            object[] results = this.Invoke("htws_fgetlastactivity_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME});
            // With a single declared return element, the result always sits at index zero.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Twelve arguments: the ten strings, then the callback fired on completion and the state
        /// object exposed as AsyncState.
        /// </summary>
        public System.IAsyncResult Beginhtws_fgetlastactivity_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("htws_fgetlastactivity_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME}, callback, asyncState);
        }
        
        public string Endhtws_fgetlastactivity_Run(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from Beginhtws_fgetlastactivity_Run. It blocks until
            // the reply arrives and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
