/*
 * Wraps one SOAP 1.1 document/literal operation, operazioneOnline, as a typed client built on
 * SoapHttpClientProtocol, and maps its reply into RispostaOpOnline. A call packs sixteen values
 * into an object array in signature order. The base class writes them as child elements of a
 * wrapper in the request namespace, posts them with the SOAPAction urn:operazioneOnline, and reads
 * the "return" element back into the response type. The Begin/End pair reuses the attributes on
 * the synchronous method. The constructor sets no Url, so callers assign one before the first
 * call.
 */
namespace ZTExtWebServiceClient.Veltalix {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WSTransazioniCardGarriRexSoap11Binding", Namespace="http://ws.transazionicard.accor.it")]
    public class WSTransazioniCardGarriRex : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSTransazioniCardGarriRex() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:operazioneOnline", RequestNamespace="http://ws.transazionicard.accor.it", ResponseNamespace="http://ws.transazionicard.accor.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public RispostaOpOnline operazioneOnline([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string idTerminale, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string codConvenzione, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string funzioneMessaggio, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string tipoOperazione, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string dataOraOperazione, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string rRN, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string codCompagnia, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string codCircuito, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string numCarta, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string datiOperazioneOriginale, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string tipoDatiDettaglio, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string datiDettaglio, int macKeyIndex, [System.Xml.Serialization.XmlIgnoreAttribute()] bool macKeyIndexSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string mac, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string hash) {
            // The string "operazioneOnline" must equal this method's own name, because Invoke
            // finds the SOAP mapping by that name. The array order must also match the parameter
            // list position by position. macKeyIndexSpecified is passed along but, being
            // XmlIgnore, is not written as an element. Under the XmlSerializer Specified
            // convention a false flag omits macKeyIndex, so macKeyIndex 7 with the flag false
            // sends no key index at all. Null strings marked IsNullable go out as xsi:nil elements
            // rather than being left out.
            object[] results = this.Invoke("operazioneOnline", new object[] {
                        idTerminale,
                        codConvenzione,
                        funzioneMessaggio,
                        tipoOperazione,
                        dataOraOperazione,
                        rRN,
                        codCompagnia,
                        codCircuito,
                        numCarta,
                        datiOperazioneOriginale,
                        tipoDatiDettaglio,
                        datiDettaglio,
                        macKeyIndex,
                        macKeyIndexSpecified,
                        mac,
                        hash});
            // Invoke puts the return value at index 0. Because the return element allows nil, a
            // nil reply gives null here, so callers check before reading codRisposta. A SOAP fault
            // is thrown as SoapException by Invoke and never reaches this cast.
            return ((RispostaOpOnline)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginoperazioneOnline(string idTerminale, string codConvenzione, string funzioneMessaggio, string tipoOperazione, string dataOraOperazione, string rRN, string codCompagnia, string codCircuito, string numCarta, string datiOperazioneOriginale, string tipoDatiDettaglio, string datiDettaglio, int macKeyIndex, bool macKeyIndexSpecified, string mac, string hash, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking. It borrows the attribute mapping of
            // operazioneOnline through the name string, so renaming or removing the synchronous
            // method breaks this path too. callback runs when the reply arrives, and asyncState
            // comes back through the IAsyncResult.
            return this.BeginInvoke("operazioneOnline", new object[] {
                        idTerminale,
                        codConvenzione,
                        funzioneMessaggio,
                        tipoOperazione,
                        dataOraOperazione,
                        rRN,
                        codCompagnia,
                        codCircuito,
                        numCarta,
                        datiOperazioneOriginale,
                        tipoDatiDettaglio,
                        datiDettaglio,
                        macKeyIndex,
                        macKeyIndexSpecified,
                        mac,
                        hash}, callback, asyncState);
        }
        
        /// <remarks/>
        public RispostaOpOnline EndoperazioneOnline(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the request if it is still running and rethrows any transport or
            // SOAP fault raised during the call. It needs the IAsyncResult returned by
            // BeginoperazioneOnline.
            object[] results = this.EndInvoke(asyncResult);
            // As in the synchronous path, index 0 holds the deserialized return element and may be
            // null.
            return ((RispostaOpOnline)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://beans.transazionicard.accor.it/xsd")]
    public class RispostaOpOnline {
        
        /// <summary>
        /// Backing fields for the reply elements, one per serialized property, filled by
        /// XmlSerializer through the public setters. An element missing from the reply leaves its
        /// field at its default, null for strings. The _r suffix is part of the element name the
        /// serializer matches.
        /// </summary>
        private string codAutorizzazioneField;
        
        private string codCircuitoField;
        
        private string codCompagniaField;
        
        private string codConvenzioneField;
        
        private string codRispostaField;
        
        private string dataOraOperazioneField;
        
        private string datiDettaglio_rField;
        
        private string descRispostaField;
        
        private string funzioneMsgField;
        
        private string idTerminaleField;
        
        /// <summary>
        /// Nullable, so an xsi:nil macKeyIndex_r is held as null instead of needing a plain int
        /// value.
        /// </summary>
        private System.Nullable<int> macKeyIndex_rField;

        /// <summary>
        /// Paired with macKeyIndex_r by the serializer's Specified naming convention. It records
        /// whether that element was present, which is separate from whether it was nil.
        /// </summary>
        private bool macKeyIndex_rFieldSpecified;

        private string mac_rField;
        
        private string numCartaField;
        
        private string rrnField;
        
        private string tipoDatiDettaglio_rField;
        
        private string tipoOperazioneField;
        
        /// <remarks/>
        public RispostaOpOnline() {
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codAutorizzazione {
            // Each property name is the XML element name the serializer expects. Renaming one
            // makes the matching element go unread, and the value then stays null without any
            // error.
            get {
                return this.codAutorizzazioneField;
            }
            set {
                this.codAutorizzazioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCircuito {
            get {
                return this.codCircuitoField;
            }
            set {
                this.codCircuitoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCompagnia {
            get {
                return this.codCompagniaField;
            }
            set {
                this.codCompagniaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codConvenzione {
            get {
                return this.codConvenzioneField;
            }
            set {
                this.codConvenzioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRisposta {
            // codRisposta and descRisposta arrive as plain strings. This class does not parse or
            // check the response code, so interpreting it is left to the caller.
            get {
                return this.codRispostaField;
            }
            set {
                this.codRispostaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataOraOperazione {
            get {
                return this.dataOraOperazioneField;
            }
            set {
                this.dataOraOperazioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string datiDettaglio_r {
            get {
                return this.datiDettaglio_rField;
            }
            set {
                this.datiDettaglio_rField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descRisposta {
            get {
                return this.descRispostaField;
            }
            set {
                this.descRispostaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string funzioneMsg {
            get {
                return this.funzioneMsgField;
            }
            set {
                this.funzioneMsgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string idTerminale {
            get {
                return this.idTerminaleField;
            }
            set {
                this.idTerminaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> macKeyIndex_r {
            // Both a nil element and an absent one leave null here. Only macKeyIndex_rSpecified
            // tells the two apart.
            get {
                return this.macKeyIndex_rField;
            }
            set {
                this.macKeyIndex_rField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool macKeyIndex_rSpecified {
            // Marked XmlIgnore, so it never appears in the XML itself. Read it together with
            // macKeyIndex_r to tell a missing element from one that is present.
            get {
                return this.macKeyIndex_rFieldSpecified;
            }
            set {
                this.macKeyIndex_rFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mac_r {
            // mac_r is stored exactly as received. Nothing in this class checks it against the
            // other reply values.
            get {
                return this.mac_rField;
            }
            set {
                this.mac_rField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numCarta {
            get {
                return this.numCartaField;
            }
            set {
                this.numCartaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string rrn {
            // rrn is lower case here while the request parameter is rRN. XML element matching is
            // case-sensitive, so each name must match its own element exactly.
            get {
                return this.rrnField;
            }
            set {
                this.rrnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoDatiDettaglio_r {
            get {
                return this.tipoDatiDettaglio_rField;
            }
            set {
                this.tipoDatiDettaglio_rField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoOperazione {
            // Like the other string properties, null means the element was nil or missing. The
            // class holds only these values and does no checking between them.
            get {
                return this.tipoOperazioneField;
            }
            set {
                this.tipoOperazioneField = value;
            }
        }
    }
}
