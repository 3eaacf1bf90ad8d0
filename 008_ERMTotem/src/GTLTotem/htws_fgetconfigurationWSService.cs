/*
 * Wraps one SOAP operation that takes six string arguments, ending with a language code, and
 * returns a single string. The blocking method and the Begin/End pair fill the same ordered array,
 * and the base protocol serializes it into a wrapped literal request and reads back the reply's
 * "return" element. Callers must set the inherited Url before the first call.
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
    /// The class sets no Url of its own, so each instance must have its endpoint assigned before
    /// use.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fgetconfigurationWSPortBinding", Namespace="http://htws_fgetconfiguration.ws.localhost/")]
    public class htws_fgetconfigurationWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The empty first argument means the request carries an empty SOAPAction header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetconfiguration.ws.localhost/", ResponseNamespace="http://htws_fgetconfiguration.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetconfiguration_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG) {
            // The serializer matches each value to a parameter by position, so this order must
            // follow the signature.
            object[] results = this.Invoke("htws_fgetconfiguration_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhtws_fgetconfiguration_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, System.AsyncCallback callback, object asyncState) {
            // The operation name string must stay equal to the synchronous method's name, because
            // the base class looks it up by that name.
            return this.BeginInvoke("htws_fgetconfiguration_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG}, callback, asyncState);
        }
        
        public string Endhtws_fgetconfiguration_Run(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the reply arrives and rethrows any error from the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
