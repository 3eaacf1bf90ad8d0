/*
 * Proxies one SOAP operation that takes eight identifying strings plus a numeric action and a
 * timestamp, and returns a string. The blocking method and the Begin/End pair build the same
 * eleven-element array in declared order, and the base protocol serializes it and posts it to the
 * inherited Url. pACTION goes out as an xsd double and pTIMESTAMP as an xsd dateTime, not as
 * preformatted text. Callers must set Url first.
 */
#pragma warning disable 1591

namespace HCFTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The class sets no endpoint, so each instance must have Url assigned before it is used.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hows_fztcarbookingWSPortBinding", Namespace="http://hows_fztcarbooking.ws.localhost/")]
    public class hows_fztcarbookingWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped literal style puts the eleven arguments under one element named after the
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hows_fztcarbooking.ws.localhost/", ResponseNamespace="http://hows_fztcarbooking.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hows_fztcarbooking_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDSUBCOMP, string pIDSUBJECT, string pIDCARCOMP, string pIDCAR, double pACTION, System.DateTime pTIMESTAMP) {
            // Values are matched by position. The DateTime's Kind decides the offset written, so a
            // local time carries the machine's offset while a UTC time is marked Z.
            object[] results = this.Invoke("hows_fztcarbooking_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pIDCARCOMP,
                        pIDCAR,
                        pACTION,
                        pTIMESTAMP});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhows_fztcarbooking_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDSUBCOMP, string pIDSUBJECT, string pIDCARCOMP, string pIDCAR, double pACTION, System.DateTime pTIMESTAMP, System.AsyncCallback callback, object asyncState) {
            // This name string is how BeginInvoke finds the operation, so it must match the
            // synchronous method.
            return this.BeginInvoke("hows_fztcarbooking_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pIDCARCOMP,
                        pIDCAR,
                        pACTION,
                        pTIMESTAMP}, callback, asyncState);
        }
        
        public string Endhows_fztcarbooking_Run(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error from the request that Begin started.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
