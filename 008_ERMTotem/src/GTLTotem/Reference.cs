/*
 * Holds two SOAP client classes. Each sends user name, password, company, pANMACTER and pIDSYSTEM,
 * then its own fields, and returns the string in the reply's return element.
 * htws_fgetentityrelationsWSService adds pLANG and pDATE. htws_fgetentityonlineWSService adds
 * seventeen more fields, twenty-two in all. Each class has a blocking method and a Begin/End pair
 * naming the same operation, so the blocking method's attributes describe all three calls. Neither
 * class declares fields; state such as Url lives in SoapHttpClientProtocol.
 */
#pragma warning disable 1591

namespace GTLTotem {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these methods. The binding attribute ties
    /// the class to its WSDL binding name and namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fgetentityrelationsWSPortBinding", Namespace="http://htws_fgetentityrelations.ws.localhost/")]
    public class htws_fgetentityrelationsWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Document literal, wrapped: the request is one htws_fgetentityrelations_Run element
        /// holding seven children named after the parameters. The reply's return child is read back
        /// as the string result. The empty first argument sends an empty SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetentityrelations.ws.localhost/", ResponseNamespace="http://htws_fgetentityrelations.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetentityrelations_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE) {
            // Invoke looks up the attributes above by this exact name, so it must match the method
            // name. The array is paired with parameters by position.
            object[] results = this.Invoke("htws_fgetentityrelations_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE});
            // A SOAP fault surfaces from Invoke as a SoapException, so this cast only runs on a
            // parsed reply.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the same request without blocking. The reply string is only obtained by passing
        /// the returned IAsyncResult to Endhtws_fgetentityrelations_Run.
        /// </summary>
        public System.IAsyncResult Beginhtws_fgetentityrelations_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pDATE, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("htws_fgetentityrelations_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pDATE}, callback, asyncState);
        }
        
        public string Endhtws_fgetentityrelations_Run(System.IAsyncResult asyncResult) {
            // Waits for the call started with this IAsyncResult and rethrows any fault or
            // transport error from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Same pattern as the class above, with only the binding name and namespace changed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fgetentityonlineWSPortBinding", Namespace="http://htws_fgetentityonline.ws.localhost/")]
    public class htws_fgetentityonlineWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped literal style names each of the twenty-two elements inside the operation element
        /// after its parameter, so any rename changes the request sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fgetentityonline.ws.localhost/", ResponseNamespace="http://htws_fgetentityonline.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fgetentityonline_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pLANG, string pENTCURR, string pIDJOBORDER, string pIDACTIVITY, string pIDCOSTCENTER, string pIDUNIT, string pIDDEPENDEN, string pIDTEAM, string pIDARTICOLO, string pIDENTK4, string pIDENTK5, string pIDCLIENT, string pFLBARCODE, string pFILTRO) {
            // All twenty-two values must appear in signature order. Every one is a string, so a
            // swap such as pIDUNIT with pIDTEAM compiles yet sends each value under the other
            // element's name.
            object[] results = this.Invoke("htws_fgetentityonline_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pLANG,
                        pENTCURR,
                        pIDJOBORDER,
                        pIDACTIVITY,
                        pIDCOSTCENTER,
                        pIDUNIT,
                        pIDDEPENDEN,
                        pIDTEAM,
                        pIDARTICOLO,
                        pIDENTK4,
                        pIDENTK5,
                        pIDCLIENT,
                        pFLBARCODE,
                        pFILTRO});
            // results[0] is the return element; faults are thrown by Invoke before this point.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhtws_fgetentityonline_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pLANG, string pENTCURR, string pIDJOBORDER, string pIDACTIVITY, string pIDCOSTCENTER, string pIDUNIT, string pIDDEPENDEN, string pIDTEAM, string pIDARTICOLO, string pIDENTK4, string pIDENTK5, string pIDCLIENT, string pFLBARCODE, string pFILTRO, System.AsyncCallback callback, object asyncState) {
            // The array here must list the same twenty-two values in the same order as the
            // blocking call, since both are serialised against that method's parameters.
            return this.BeginInvoke("htws_fgetentityonline_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pLANG,
                        pENTCURR,
                        pIDJOBORDER,
                        pIDACTIVITY,
                        pIDCOSTCENTER,
                        pIDUNIT,
                        pIDDEPENDEN,
                        pIDTEAM,
                        pIDARTICOLO,
                        pIDENTK4,
                        pIDENTK5,
                        pIDCLIENT,
                        pFLBARCODE,
                        pFILTRO}, callback, asyncState);
        }
        
        public string Endhtws_fgetentityonline_Run(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from Beginhtws_fgetentityonline_Run. It blocks until
            // the reply arrives and rethrows any error raised during the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
