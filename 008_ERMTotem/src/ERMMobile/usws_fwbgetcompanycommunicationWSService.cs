/*
 * Calls one remote SOAP operation and hands back its string reply. A caller creates the proxy,
 * assigns the inherited Url, and then either calls the blocking method or calls Begin and later
 * End with the returned IAsyncResult. Each path puts the six arguments into an object array in
 * declared order, and the base protocol serializes them, sends the request and parses the reply.
 * Warning 1591 is turned off so the public members need no XML doc comments.
 */
#pragma warning disable 1591

namespace ERMMobile {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The class sets no Url of its own, so every instance needs its endpoint assigned before the
    /// first call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbgetcompanycommunicationWSPortBinding", Namespace="http://usws_fwbgetcompanycommunication.ws.localhost/")]
    public class usws_fwbgetcompanycommunicationWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// An empty SOAPAction is sent, and wrapped literal style puts the arguments under one
        /// element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbgetcompanycommunication.ws.localhost/", ResponseNamespace="http://usws_fwbgetcompanycommunication.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbgetcompanycommunication_Run(string m_UserName, string m_Password, string m_Company, string pIDDOC, string pIDLANG, int pFLCOMPRESS) {
            // Values are matched to parameters by position, so this array must keep the
            // signature's order.
            object[] results = this.Invoke("usws_fwbgetcompanycommunication_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIDDOC,
                        pIDLANG,
                        pFLCOMPRESS});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbgetcompanycommunication_Run(string m_UserName, string m_Password, string m_Company, string pIDDOC, string pIDLANG, int pFLCOMPRESS, System.AsyncCallback callback, object asyncState) {
            // The operation name string is how the base class finds this operation, so it must
            // match the synchronous method's name.
            return this.BeginInvoke("usws_fwbgetcompanycommunication_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIDDOC,
                        pIDLANG,
                        pFLCOMPRESS}, callback, asyncState);
        }
        
        public string Endusws_fwbgetcompanycommunication_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any fault or transport error raised during the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
