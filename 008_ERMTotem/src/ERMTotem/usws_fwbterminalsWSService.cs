/*
 * Sends an uploaded file's contents together with nine identifying strings to one SOAP operation
 * and returns its string reply. The data is passed as an XmlCDataSection rather than a string, so
 * it travels inside a CDATA block in the request. Callers use either the blocking call or a
 * Begin/End pair. Both build the same ten-element array in declared order. The endpoint comes from
 * the inherited Url, which the caller must set before any call.
 */
#pragma warning disable 1591

namespace ERMTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbterminalsWSPortBinding", Namespace="http://usws_fwbterminals.ws.localhost/")]
    public class usws_fwbterminalsWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped literal style places the ten arguments as children of one element named after
        /// the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbterminals.ws.localhost/", ResponseNamespace="http://usws_fwbterminals.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbterminals_Run(string m_UserName, string m_Password, string m_Company, string codiceAmbiente, string applicativo, string codiceTracciato, string codiceImpianto, string postazione, string nomeFile, System.Xml.XmlCDataSection file) {
            // The CDATA node is written as XML content rather than escaped text, so the caller
            // must build it from an XmlDocument first.
            object[] results = this.Invoke("usws_fwbterminals_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        codiceAmbiente,
                        applicativo,
                        codiceTracciato,
                        codiceImpianto,
                        postazione,
                        nomeFile,
                        file});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// BeginInvoke finds the operation by the name string it is given, so that string must keep
        /// matching the synchronous method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbterminals.ws.localhost/", ResponseNamespace="http://usws_fwbterminals.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.IAsyncResult Beginusws_fwbterminals_Run(string m_UserName, string m_Password, string m_Company, string codiceAmbiente, string applicativo, string codiceTracciato, string codiceImpianto, string postazione, string nomeFile, System.Xml.XmlCDataSection file, System.AsyncCallback callback, object asyncState) {
            // The array repeats the synchronous order exactly; swapping two strings would send
            // each value under the other's name without any error.
            return this.BeginInvoke("usws_fwbterminals_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        codiceAmbiente,
                        applicativo,
                        codiceTracciato,
                        codiceImpianto,
                        postazione,
                        nomeFile,
                        file}, callback, asyncState);
        }
        
        public string Endusws_fwbterminals_Run(System.IAsyncResult asyncResult) {
            // The IAsyncResult passed in must be the one returned by the Begin call on this
            // instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
