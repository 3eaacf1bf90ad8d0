/*
 * Holds two SOAP client proxies that share the same shape but target separate services. Each one
 * serializes its positional arguments into a wrapped, document-literal request, sends it to the
 * endpoint held in the inherited Url, and reads back the single string carried in the reply's
 * "return" element. A caller uses either the blocking method or a Begin call followed by End on
 * the same IAsyncResult. Neither class sets its endpoint, so the caller must assign Url on each
 * instance. Warning 1591 is turned off so the public members need no XML doc comments.
 */
#pragma warning disable 1591

namespace ERMTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// This client's binding and namespace identify the service whose operation takes seven string
    /// arguments.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbkeepaliveWSPortBinding", Namespace="http://usws_fwbkeepalive.ws.localhost/")]
    public class usws_fwbkeepaliveWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The namespace here must match the server's, or the server will not recognize the wrapped
        /// request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbkeepalive.ws.localhost/", ResponseNamespace="http://usws_fwbkeepalive.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbkeepalive_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pStatusInfo, string pAckMessages) {
            // The seven values are sent in this order; the serializer pairs them with parameters
            // by position, not by name.
            object[] results = this.Invoke("usws_fwbkeepalive_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pStatusInfo,
                        pAckMessages});
            // A reply with no return value yields null here, because casting null to string does
            // not throw.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbkeepalive_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pStatusInfo, string pAckMessages, System.AsyncCallback callback, object asyncState) {
            // The name string picks the operation metadata, so the synchronous method must keep
            // this exact name.
            return base.BeginInvoke("usws_fwbkeepalive_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pStatusInfo,
                        pAckMessages}, callback, asyncState);
        }
        
        public string Endusws_fwbkeepalive_Run(System.IAsyncResult asyncResult) {
            // Any exception from the request surfaces here rather than at the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// The second proxy targets its own binding and namespace and carries the same five leading
    /// arguments as the portal-info client.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbgetfederatedapplicationinfoWSPortBinding", Namespace="http://usws_fwbgetfederatedapplicationinfo.ws.localhost/")]
    public class usws_fwbgetfederatedapplicationinfoWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbgetfederatedapplicationinfo.ws.localhost/", ResponseNamespace="http://usws_fwbgetfederatedapplicationinfo.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbgetfederatedapplicationinfo_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM) {
            // The five values must stay in the same order as this method's parameters.
            object[] results = this.Invoke("usws_fwbgetfederatedapplicationinfo_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginusws_fwbgetfederatedapplicationinfo_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, System.AsyncCallback callback, object asyncState) {
            // The operation is looked up by this string, which must equal the synchronous method's
            // name.
            return base.BeginInvoke("usws_fwbgetfederatedapplicationinfo_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM}, callback, asyncState);
        }
        
        public string Endusws_fwbgetfederatedapplicationinfo_Run(System.IAsyncResult asyncResult) {
            // The asyncResult must come from the Begin call on this same instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
