/*
 * Wraps one SOAP operation that takes three leading strings plus a start and end month, and
 * returns a string. The blocking method and the Begin/End pair build the same five-element array,
 * and the base protocol serializes it, posts it to the instance's Url and reads the reply's
 * "return" element. The month values are plain strings, so their format is set by the caller. Url
 * must be set first.
 */
#pragma warning disable 1591

namespace HRWMobile {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No endpoint is set here, so each instance needs Url assigned before use.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_ftotalizersWSPortBinding", Namespace="http://hfws_ftotalizers.ws.localhost/")]
    public class hfws_ftotalizersWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_ftotalizers.ws.localhost/", ResponseNamespace="http://hfws_ftotalizers.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_ftotalizers_Run(string m_UserName, string m_Password, string m_Company, string pMonthStart, string pMonthEnd) {
            // The values are matched to parameters by position, so swapping pMonthStart and
            // pMonthEnd would raise no error.
            object[] results = this.Invoke("hfws_ftotalizers_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pMonthStart,
                        pMonthEnd});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhfws_ftotalizers_Run(string m_UserName, string m_Password, string m_Company, string pMonthStart, string pMonthEnd, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke finds the operation by this string, which must equal the synchronous
            // method's name.
            return this.BeginInvoke("hfws_ftotalizers_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pMonthStart,
                        pMonthEnd}, callback, asyncState);
        }
        
        public string Endhfws_ftotalizers_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any SOAP fault or transport error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
