/*
 * Client proxies that call thirteen SOAP operations over HTTP, one class per operation, spread
 * over several namespaces, each class deriving from SoapHttpClientProtocol. Every class has the
 * same three entry points: a blocking Run method that calls Invoke, and a Begin/End pair that runs
 * the same operation asynchronously through BeginInvoke and EndInvoke. All of them pack their
 * arguments into an object array in parameter order and read a single string reply from slot 0 of
 * the result array. Classes share no state. The endpoint address comes from the inherited Url
 * property, which has to point at the right service before the first call.
 */
namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Settings for this and every later proxy class: DebuggerStepThrough makes the debugger step
    /// over the proxy rather than into it, and DesignerCategory("code") makes the IDE open the file
    /// as code rather than in a designer. The binding name and namespace must match the service
    /// description, because the request namespace on each operation repeats that same URI.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetconfigurationWSPortBinding", Namespace="http://hptm_fwsgetconfiguration.ws.localhost/")]
    public class hptm_fwsgetconfigurationWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Document/literal, wrapped: the request is one element named after the operation, in the
        /// request namespace, with one child per parameter named exactly as the C# parameter.
        /// Renaming a parameter therefore changes the XML the server receives. The empty first
        /// argument sends an empty SOAPAction header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetconfiguration.ws.localhost/", ResponseNamespace="http://hptm_fwsgetconfiguration.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetconfiguration_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG) {
            // Invoke locates this method by the name string, so the string must stay equal to the
            // method name; reordering the array would send values under the wrong element names.
            object[] results = this.Invoke("hptm_fwsgetconfiguration_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG});
            // The reply's "return" element is deserialized into slot 0; if the element is absent
            // the cast yields null rather than throwing, while a SOAP fault surfaces from Invoke
            // as a SoapException before this line runs.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking; the callback runs when the reply arrives, and
        /// asyncState is handed back through the IAsyncResult so the caller can tell concurrent
        /// calls apart.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgetconfiguration_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, System.AsyncCallback callback, object asyncState) {
            // The name string points BeginInvoke at the synchronous method, whose attributes
            // supply the serialization rules, so both paths put identical XML on the wire.
            return this.BeginInvoke("hptm_fwsgetconfiguration_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call on this instance;
        /// calling it before completion blocks until the reply is in.
        /// </summary>
        public string Endhptm_fwsgetconfiguration_Run(System.IAsyncResult asyncResult) {
            // Errors from the asynchronous request, including SOAP faults and transport failures,
            // are rethrown here rather than in the callback.
            object[] results = this.EndInvoke(asyncResult);
            // Same unwrapping as the synchronous path: slot 0 holds the single string reply.
            return ((string)(results[0]));
        }
    }
}

namespace HCFTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for one operation taking eight string arguments; like the other classes in this file
    /// it holds no fields of its own, so all configuration lives in the inherited members such as
    /// Url, Timeout and Credentials.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hows_fztcheckcarWSPortBinding", Namespace="http://hows_fztcheckcar.ws.localhost/")]
    public class hows_fztcheckcarWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The three leading arguments travel inside the SOAP body as ordinary string elements, in
        /// the same first three positions used by every operation in this file.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hows_fztcheckcar.ws.localhost/", ResponseNamespace="http://hows_fztcheckcar.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hows_fztcheckcar_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDSUBCOMP, string pIDSUBJECT, string pTAG) {
            // Eight values, indexes 0 to 7, in the order of the method's parameters; the
            // serializer pairs array slots with parameters by position, not by name.
            object[] results = this.Invoke("hows_fztcheckcar_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pTAG});
            // The string is returned as received, so any structure inside it is left for the
            // caller to parse.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the same eight arguments as the blocking call plus the callback and state, which
        /// are not sent to the server.
        /// </summary>
        public System.IAsyncResult Beginhows_fztcheckcar_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDSUBCOMP, string pIDSUBJECT, string pTAG, System.AsyncCallback callback, object asyncState) {
            // Both the blocking and asynchronous paths must list the arguments in the same order,
            // since each builds its own array.
            return this.BeginInvoke("hows_fztcheckcar_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pTAG}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with the Begin method above; an IAsyncResult from another proxy class's Begin call
        /// cannot be used here, because it refers to a different operation.
        /// </summary>
        public string Endhows_fztcheckcar_Run(System.IAsyncResult asyncResult) {
            // EndInvoke returns the decoded output values, of which this operation has exactly
            // one.
            object[] results = this.EndInvoke(asyncResult);
            // A null return means the reply carried no "return" element.
            return ((string)(results[0]));
        }
    }
}

namespace GTLTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for the largest operation in the file, with 24 arguments, two of them numeric; the
    /// argument lists in the blocking and asynchronous methods must stay identical in order and
    /// type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="htws_fsendtransaction2WSPortBinding", Namespace="http://htws_fsendtransaction2.ws.localhost/")]
    public class htws_fsendtransaction2WSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Date and time travel as plain strings, so the proxy neither checks nor converts their
        /// format; whatever text the caller passes is what the server sees.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://htws_fsendtransaction2.ws.localhost/", ResponseNamespace="http://htws_fsendtransaction2.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string htws_fsendtransaction2_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME, string pBATCH, string pTPMODE, string pOPERATION, double pQTWORKED, double pQTDISCARDED, string pTPCODCOM, string pTPCODATTI, string pTPCODCDC, string pTPCODREP, string pTPCODFIL, string pTPCODTEAM, string pTPARTICO, string pTPCOD_K4, string pTPCOD_K5, string pIDCLIENT) {
            // Slots 12 and 13 hold the two double quantities, boxed into the object array; the XML
            // serializer writes them culture-invariantly, so 1234.5 goes out as "1234.5" even on a
            // machine whose culture uses a decimal comma.
            object[] results = this.Invoke("htws_fsendtransaction2_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME,
                        pBATCH,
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
            // The service's whole answer is this one string; no output parameters are defined.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// 26 parameters: the 24 operation arguments followed by the callback and state, which stay
        /// on the client.
        /// </summary>
        public System.IAsyncResult Beginhtws_fsendtransaction2_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pIDCOMPANY, string pIDEMPLOY, string pDATE, string pTIME, string pBATCH, string pTPMODE, string pOPERATION, double pQTWORKED, double pQTDISCARDED, string pTPCODCOM, string pTPCODATTI, string pTPCODCDC, string pTPCODREP, string pTPCODFIL, string pTPCODTEAM, string pTPARTICO, string pTPCOD_K4, string pTPCOD_K5, string pIDCLIENT, System.AsyncCallback callback, object asyncState) {
            // Keep this list in step with the blocking method: a parameter added there but not
            // here would leave the array one element short for the same operation.
            return this.BeginInvoke("htws_fsendtransaction2_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pIDCOMPANY,
                        pIDEMPLOY,
                        pDATE,
                        pTIME,
                        pBATCH,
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
        
        /// <summary>
        /// Completes a call started by the Begin method above and returns its reply string.
        /// </summary>
        public string Endhtws_fsendtransaction2_Run(System.IAsyncResult asyncResult) {
            // Blocks if the exchange is still in flight, and throws if it failed.
            object[] results = this.EndInvoke(asyncResult);
            // Slot 0 is the only output value of this operation.
            return ((string)(results[0]));
        }
    }
}

namespace ERMMobile {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a six-argument operation whose fourth argument is a number rather than a string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_bnotificheWSPortBinding", Namespace="http://usws_bnotifiche.ws.localhost/")]
    public class usws_bnotificheWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The double parameter is declared as a number, so the serializer emits a numeric literal;
        /// a whole value such as 3 goes out as "3", with no decimal part.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_bnotifiche.ws.localhost/", ResponseNamespace="http://usws_bnotifiche.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_bnotifiche_Run(string m_UserName, string m_Password, string m_Company, double tipologia, string dtultima, string idDoc) {
            // Index 3 is the boxed double; the other five slots are strings passed through
            // unchanged.
            object[] results = this.Invoke("usws_bnotifiche_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        tipologia,
                        dtultima,
                        idDoc});
            // The reply is returned untouched; any date or document identifier inside it is the
            // caller's to interpret.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of the same call; it returns immediately with the IAsyncResult that
        /// the End method needs.
        /// </summary>
        public System.IAsyncResult Beginusws_bnotifiche_Run(string m_UserName, string m_Password, string m_Company, double tipologia, string dtultima, string idDoc, System.AsyncCallback callback, object asyncState) {
            // The double argument is boxed here exactly as in the blocking path, so both send the
            // same XML.
            return this.BeginInvoke("usws_bnotifiche_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        tipologia,
                        dtultima,
                        idDoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started above; each IAsyncResult must be passed to End only once.
        /// </summary>
        public string Endusws_bnotifiche_Run(System.IAsyncResult asyncResult) {
            // Any SOAP fault raised by the server arrives here as an exception.
            object[] results = this.EndInvoke(asyncResult);
            // Single string output taken from slot 0.
            return ((string)(results[0]));
        }
    }
}

namespace HRWMobile {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a nine-argument, all-string operation whose date and time arrive as
    /// caller-formatted text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fsendtimeWSPortBinding", Namespace="http://hfws_fsendtime.ws.localhost/")]
    public class hfws_fsendtimeWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Nine string parameters sent as child elements named pTowards through pPostNot after the
        /// three leading ones; the element names come straight from these identifiers.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fsendtime.ws.localhost/", ResponseNamespace="http://hfws_fsendtime.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fsendtime_Run(string m_UserName, string m_Password, string m_Company, string pTowards, string pDate, string pTime, string pReason, string pPreNot, string pPostNot) {
            // Nine slots, indexes 0 to 8, matching the parameter order above.
            object[] results = this.Invoke("hfws_fsendtime_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pTowards,
                        pDate,
                        pTime,
                        pReason,
                        pPreNot,
                        pPostNot});
            // The result string is passed back unchanged to the caller.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the request and returns at once; the reply is collected with the End method
        /// below.
        /// </summary>
        public System.IAsyncResult Beginhfws_fsendtime_Run(string m_UserName, string m_Password, string m_Company, string pTowards, string pDate, string pTime, string pReason, string pPreNot, string pPostNot, System.AsyncCallback callback, object asyncState) {
            // Same order as the blocking path, followed by the callback and state, which
            // BeginInvoke keeps for completion.
            return this.BeginInvoke("hfws_fsendtime_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pTowards,
                        pDate,
                        pTime,
                        pReason,
                        pPreNot,
                        pPostNot}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the asynchronous call; blocks until the server has answered if it has not yet.
        /// </summary>
        public string Endhfws_fsendtime_Run(System.IAsyncResult asyncResult) {
            // Rethrows any failure from the exchange.
            object[] results = this.EndInvoke(asyncResult);
            // Single output value.
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Second proxy class in this namespace; it shares nothing with the one above except the base
    /// type, and each needs its own Url.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hfws_fdeletepersonalreqWSPortBinding", Namespace="http://hfws_fdeletepersonalreq.ws.localhost/")]
    public class hfws_fdeletepersonalreqWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The request identifier is typed as double, so it is sent as an XML number; a value such
        /// as 42 goes out as "42".
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hfws_fdeletepersonalreq.ws.localhost/", ResponseNamespace="http://hfws_fdeletepersonalreq.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hfws_fdeletepersonalreq_Run(string m_UserName, string m_Password, string m_Company, double pIdReq) {
            // Four slots: three strings followed by the boxed double at index 3.
            object[] results = this.Invoke("hfws_fdeletepersonalreq_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIdReq});
            // The reply string is returned as received.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the same four-argument request.
        /// </summary>
        public System.IAsyncResult Beginhfws_fdeletepersonalreq_Run(string m_UserName, string m_Password, string m_Company, double pIdReq, System.AsyncCallback callback, object asyncState) {
            // The argument array must match the blocking version slot for slot.
            return this.BeginInvoke("hfws_fdeletepersonalreq_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pIdReq}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from the Begin call above and yields the reply.
        /// </summary>
        public string Endhfws_fdeletepersonalreq_Run(System.IAsyncResult asyncResult) {
            // Waits for completion if needed and surfaces any error.
            object[] results = this.EndInvoke(asyncResult);
            // Reply from slot 0, null if the server sent no return element.
            return ((string)(results[0]));
        }
    }
}

namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// This namespace block reopens one used earlier in the file; C# merges the blocks, and the
    /// using directives are repeated because each block's directives apply only inside it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetreservecountersWSPortBinding", Namespace="http://hptm_fwsgetreservecounters.ws.localhost/")]
    public class hptm_fwsgetreservecountersWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Eight string arguments; the last two, pGmnCode and pDate, are passed through as text
        /// with no parsing on the client.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetreservecounters.ws.localhost/", ResponseNamespace="http://hptm_fwsgetreservecounters.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetreservecounters_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pDate) {
            // Slots 0 to 7 in parameter order.
            object[] results = this.Invoke("hptm_fwsgetreservecounters_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pDate});
            // A string reply; any list of counters it carries is encoded inside this string, not
            // as separate output values.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking variant taking the same eight strings plus callback and state.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgetreservecounters_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pDate, System.AsyncCallback callback, object asyncState) {
            // Operation name and argument order identical to the blocking call.
            return this.BeginInvoke("hptm_fwsgetreservecounters_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pDate}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request started by the Begin method above.
        /// </summary>
        public string Endhptm_fwsgetreservecounters_Run(System.IAsyncResult asyncResult) {
            // EndInvoke throws if the call failed or was faulted.
            object[] results = this.EndInvoke(asyncResult);
            // Returns the single reply string.
            return ((string)(results[0]));
        }
    }
}

namespace ERMTotem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a seven-argument operation whose table name and extra information are sent as
    /// plain strings.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="usws_fwbgettableWSPortBinding", Namespace="http://usws_fwbgettable.ws.localhost/")]
    public class usws_fwbgettableWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// pTableName and pInfo are sent verbatim as elements; the proxy does not restrict which
        /// names may be requested.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://usws_fwbgettable.ws.localhost/", ResponseNamespace="http://usws_fwbgettable.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string usws_fwbgettable_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pTableName, string pInfo) {
            // Seven slots, indexes 0 to 6; the table name is slot 5.
            object[] results = this.Invoke("usws_fwbgettable_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pTableName,
                        pInfo});
            // The answer comes back as one string; its row layout is defined by the server.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form taking the same seven strings.
        /// </summary>
        public System.IAsyncResult Beginusws_fwbgettable_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pTableName, string pInfo, System.AsyncCallback callback, object asyncState) {
            // Keep in step with the blocking argument list above.
            return this.BeginInvoke("usws_fwbgettable_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pTableName,
                        pInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous call and returns its string result.
        /// </summary>
        public string Endusws_fwbgettable_Run(System.IAsyncResult asyncResult) {
            // Blocks until completion, rethrowing any failure.
            object[] results = this.EndInvoke(asyncResult);
            // Single output from slot 0.
            return ((string)(results[0]));
        }
    }
}

namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a fifteen-argument operation, the only one in the file with a boolean argument.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsreserveWSPortBinding", Namespace="http://hptm_fwsreserve.ws.localhost/")]
    public class hptm_fwsreserveWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Fifteen parameters; pIgnoreWarnings is a bool and is serialized as the XML literal
        /// "true" or "false", while pCourseList is one string, so several values must already be
        /// combined into it by the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsreserve.ws.localhost/", ResponseNamespace="http://hptm_fwsreserve.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsreserve_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pRuleCode, bool pIgnoreWarnings, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, string pCourseList) {
            // Index 9 carries the boxed bool; indexes 10 to 14 follow in declaration order, and a
            // swap between adjacent string slots would not be caught at compile time.
            object[] results = this.Invoke("hptm_fwsreserve_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pRuleCode,
                        pIgnoreWarnings,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate,
                        pCourseList});
            // The server's verdict arrives as this single string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Seventeen parameters: the fifteen operation arguments plus the callback and state.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsreserve_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pRuleCode, bool pIgnoreWarnings, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, string pCourseList, System.AsyncCallback callback, object asyncState) {
            // Both methods must list pIgnoreWarnings in the same position, index 9.
            return this.BeginInvoke("hptm_fwsreserve_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pRuleCode,
                        pIgnoreWarnings,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate,
                        pCourseList}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the asynchronous call begun above.
        /// </summary>
        public string Endhptm_fwsreserve_Run(System.IAsyncResult asyncResult) {
            // Waits for the reply if necessary and rethrows any error.
            object[] results = this.EndInvoke(asyncResult);
            // Reply string from slot 0.
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Proxy for a seven-argument query; its first six arguments match the opening of the
    /// fifteen-argument call above.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetreserve_mWSPortBinding", Namespace="http://hptm_fwsgetreserve_m.ws.localhost/")]
    public class hptm_fwsgetreserve_mWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Seven string parameters ending with pGmnCode.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetreserve_m.ws.localhost/", ResponseNamespace="http://hptm_fwsgetreserve_m.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetreserve_m_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode) {
            // Seven slots in parameter order.
            object[] results = this.Invoke("hptm_fwsgetreserve_m_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode});
            // Returns the reply unchanged.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking variant of the same query.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgetreserve_m_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, System.AsyncCallback callback, object asyncState) {
            // Same argument order as the blocking version.
            return this.BeginInvoke("hptm_fwsgetreserve_m_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous query.
        /// </summary>
        public string Endhptm_fwsgetreserve_m_Run(System.IAsyncResult asyncResult) {
            // Rethrows any failure from the exchange.
            object[] results = this.EndInvoke(asyncResult);
            // Single reply string.
            return ((string)(results[0]));
        }
    }
}

namespace HUTMobile {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a six-argument operation whose start date, end date and type are all sent as
    /// strings.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="huws_fgetshiftplanningWSPortBinding", Namespace="http://huws_fgetshiftplanning.ws.localhost/")]
    public class huws_fgetshiftplanningWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The date range travels as two caller-formatted strings; the proxy does not check that
        /// the start precedes the end.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://huws_fgetshiftplanning.ws.localhost/", ResponseNamespace="http://huws_fgetshiftplanning.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string huws_fgetshiftplanning_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd, string pType) {
            // Slots 3 and 4 hold the two dates in start, end order.
            object[] results = this.Invoke("huws_fgetshiftplanning_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd,
                        pType});
            // Returns the single string reply.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of the same request.
        /// </summary>
        public System.IAsyncResult Beginhuws_fgetshiftplanning_Run(string m_UserName, string m_Password, string m_Company, string pDateStart, string pDateEnd, string pType, System.AsyncCallback callback, object asyncState) {
            // Argument order must match the blocking method.
            return this.BeginInvoke("huws_fgetshiftplanning_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pDateStart,
                        pDateEnd,
                        pType}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request started above.
        /// </summary>
        public string Endhuws_fgetshiftplanning_Run(System.IAsyncResult asyncResult) {
            // Blocks and rethrows as EndInvoke does throughout this file.
            object[] results = this.EndInvoke(asyncResult);
            // Reply from slot 0.
            return ((string)(results[0]));
        }
    }
}

namespace HM3Totem {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Proxy for a ten-argument, all-string query.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetnextdatesWSPortBinding", Namespace="http://hptm_fwsgetnextdates.ws.localhost/")]
    public class hptm_fwsgetnextdatesWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Ten string parameters; the last three follow the same order as in the fifteen-argument
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetnextdates.ws.localhost/", ResponseNamespace="http://hptm_fwsgetnextdates.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetnextdates_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT) {
            // Slots 0 to 9 in declaration order.
            object[] results = this.Invoke("hptm_fwsgetnextdates_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT});
            // Returns the reply string as received.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form with the same ten strings.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsgetnextdates_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, System.AsyncCallback callback, object asyncState) {
            // Must keep the same ten-element order as the blocking call.
            return this.BeginInvoke("hptm_fwsgetnextdates_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous query.
        /// </summary>
        public string Endhptm_fwsgetnextdates_Run(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows failures.
            object[] results = this.EndInvoke(asyncResult);
            // Single output value.
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Proxy for an eleven-argument operation that adds an identifier argument after pGmnCode.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwscheckconsumeWSPortBinding", Namespace="http://hptm_fwscheckconsume.ws.localhost/")]
    public class hptm_fwscheckconsumeWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// IdPrenotaz lacks the p prefix used by its neighbours, and since element names come from
        /// parameter names it is sent under exactly that name; renaming it to match the others
        /// would change the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwscheckconsume.ws.localhost/", ResponseNamespace="http://hptm_fwscheckconsume.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwscheckconsume_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string IdPrenotaz, string pChkType, string pIDSUBCOMP, string pIDSUBJECT) {
            // Eleven slots; the identifier sits at index 7, between pGmnCode and pChkType.
            object[] results = this.Invoke("hptm_fwscheckconsume_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        IdPrenotaz,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT});
            // Returns the single reply string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form taking the same eleven arguments plus callback and state.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwscheckconsume_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string IdPrenotaz, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, System.AsyncCallback callback, object asyncState) {
            // Identical order to the blocking call, identifier at index 7.
            return this.BeginInvoke("hptm_fwscheckconsume_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        IdPrenotaz,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous call started above.
        /// </summary>
        public string Endhptm_fwscheckconsume_Run(System.IAsyncResult asyncResult) {
            // Blocks if still running and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            // Reply from slot 0, null when the server omits the return element.
            return ((string)(results[0]));
        }
    }
}
