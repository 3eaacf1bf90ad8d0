/*
 * Sends one record of twenty-three values to a SOAP operation and returns the server's string
 * reply. The record mixes text fields with two double quantities, pQTWORKED and pQTDISCARDED. The
 * blocking call and the Begin/End pair pack the values in declared order, and the inherited
 * protocol serializes them into a wrapped literal request. Dates and times are plain strings, so
 * the caller must format them. The endpoint is the inherited Url, which the caller must set,
 * because the class assigns none.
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
    /// No constructor exists here, so a new instance has no endpoint until Url is assigned.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fsendtransactionWSPortBinding", Namespace="http://htws_fsendtransaction.ws.localhost/")]
    public class htws_fsendtransactionWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The namespace values must match the server's, or the wrapped request element will not be
        /// recognized.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fsendtransaction.ws.localhost/", ResponseNamespace="http://htws_fsendtransaction.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fsendtransaction_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME, string pTPMODE, string pOPERATION, double pQTWORKED, double pQTDISCARDED, string pTPCODCOM, string pTPCODATTI, string pTPCODCDC, string pTPCODREP, string pTPCODFIL, string pTPCODTEAM, string pTPARTICO, string pTPCOD_K4, string pTPCOD_K5, string pIDCLIENT) {
            // Every position must match the signature, because values are paired with parameters
            // by index. The two doubles are written with a dot as the decimal separator whatever
            // the machine's culture, and a null string leaves its element out of the request.
            object[] results = this.Invoke("htws_fsendtransaction_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME,
                        pTPMODE,
                        pOPERATION,
                        pQTWORKED,
                        pQTDISCARDED,
                        pTPCODCOM,
                        pTPCODATTI,
                        pTPCODCDC,
                        pTPCODREP,
                        pTPCODFIL,
                        pTPCODTEAM,
                        pTPARTICO,
                        pTPCOD_K4,
                        pTPCOD_K5,
                        pIDCLIENT});
            // A missing return value gives null from this cast rather than an exception.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhtws_fsendtransaction_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME, string pTPMODE, string pOPERATION, double pQTWORKED, double pQTDISCARDED, string pTPCODCOM, string pTPCODATTI, string pTPCODCDC, string pTPCODREP, string pTPCODFIL, string pTPCODTEAM, string pTPARTICO, string pTPCOD_K4, string pTPCOD_K5, string pIDCLIENT, System.AsyncCallback callback, object asyncState) {
            // This array repeats the synchronous order; swapping two adjacent strings would still
            // serialize but would send each under the wrong parameter name.
            return this.BeginInvoke("htws_fsendtransaction_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME,
                        pTPMODE,
                        pOPERATION,
                        pQTWORKED,
                        pQTDISCARDED,
                        pTPCODCOM,
                        pTPCODATTI,
                        pTPCODCDC,
                        pTPCODREP,
                        pTPCODFIL,
                        pTPCODTEAM,
                        pTPARTICO,
                        pTPCOD_K4,
                        pTPCOD_K5,
                        pIDCLIENT}, callback, asyncState);
        }
        
        public string Endhtws_fsendtransaction_Run(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the reply and rethrows any SOAP fault or transport error.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
