/*
 * Holds two SOAP client proxies. The first sends a seventeen-field request made of strings and one
 * double quantity. The second fetches data for a date range given as two strings. Each class
 * serializes its positional arguments into a wrapped, document-literal request, posts it to the
 * inherited Url and returns the string from the reply's "return" element. Either a blocking call
 * or a Begin/End pair can be used, and the Url must be set on each instance beforehand.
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
    /// This proxy defines no endpoint, so the caller must assign Url before calling it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fsendjustifyWSPortBinding", Namespace="http://hfws_fsendjustify.ws.localhost/")]
    public class hfws_fsendjustifyWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The empty SOAPAction and the wrapped literal style must agree with how the server
        /// publishes this operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fsendjustify.ws.localhost/", ResponseNamespace="http://hfws_fsendjustify.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fsendjustify_Run(string m_UserName, string m_Password, string m_Company, string pIdCode, string pDateStart, string pDateEnd, string pTimeStart, string pTimeEnd, double pQty, string pReason, string pPreNot, string pPostNot, string pAllDay, string pMorning, string pAfternoon, string pPeriodHours, string pIdAnomaly) {
            // Seventeen values are paired with parameters by index. Dates, times and flags such as
            // pAllDay go out as the caller's strings unchanged, while pQty is written in invariant
            // form with a dot separator.
            object[] results = this.Invoke("hfws_fsendjustify_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIdCode,
                        pDateStart,
                        pDateEnd,
                        pTimeStart,
                        pTimeEnd,
                        pQty,
                        pReason,
                        pPreNot,
                        pPostNot,
                        pAllDay,
                        pMorning,
                        pAfternoon,
                        pPeriodHours,
                        pIdAnomaly});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhfws_fsendjustify_Run(string m_UserName, string m_Password, string m_Company, string pIdCode, string pDateStart, string pDateEnd, string pTimeStart, string pTimeEnd, double pQty, string pReason, string pPreNot, string pPostNot, string pAllDay, string pMorning, string pAfternoon, string pPeriodHours, string pIdAnomaly, System.AsyncCallback callback, object asyncState) {
            // The array must match the synchronous order, because swapped strings would still send
            // but would arrive under the wrong names.
            return this.BeginInvoke("hfws_fsendjustify_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIdCode,
                        pDateStart,
                        pDateEnd,
                        pTimeStart,
                        pTimeEnd,
                        pQty,
                        pReason,
                        pPreNot,
                        pPostNot,
                        pAllDay,
                        pMorning,
                        pAfternoon,
                        pPeriodHours,
                        pIdAnomaly}, callback, asyncState);
        }
        
        public string Endhfws_fsendjustify_Run(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the reply arrives and rethrows any error raised during the
            // call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// The second proxy has its own binding and namespace and takes only the three leading values
    /// plus a start and end date.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fgettimecardWSPortBinding", Namespace="http://hfws_fgettimecard.ws.localhost/")]
    public class hfws_fgettimecardWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fgettimecard.ws.localhost/", ResponseNamespace="http://hfws_fgettimecard.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fgettimecard_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd) {
            // pDateStart and pDateEnd are sent exactly as given, so their format is set by the
            // caller.
            object[] results = this.Invoke("hfws_fgettimecard_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhfws_fgettimecard_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd, System.AsyncCallback callback, object asyncState) {
            // The name string must match the synchronous method, because BeginInvoke finds the
            // operation by it.
            return this.BeginInvoke("hfws_fgettimecard_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd}, callback, asyncState);
        }
        
        public string Endhfws_fgettimecard_Run(System.IAsyncResult asyncResult) {
            // Pass only the IAsyncResult returned by the Begin call on this same instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
