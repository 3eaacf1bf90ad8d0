/*
 * Holds six SOAP client classes that share one calling pattern. Each sends user name, password,
 * company, pANMACTER, pIDSYSTEM and pLANG first, then its own fields, and returns the string in
 * the reply's return element. hptm_fwsdelreserve adds only IdPrenotaz and hptm_fwsgetreserve_d
 * only pGmnCode. hptm_fwsgetmenulist and hptm_fwsgettotalvox add the same five fields, and
 * hptm_fwsgetrules inserts pMnuCode after pGmnCode. hptm_fwsconsume puts IdPrenotaz after pGmnCode
 * and ends with pCourseList instead of pDate. In each class the Begin/End pair names the blocking
 * method's operation, so that method's attributes describe all three calls.
 */
#pragma warning disable 1591

namespace HM3Totem {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's methods. The binding attribute
    /// gives the WSDL binding name and the namespace the messages belong to.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsconsumeWSPortBinding", Namespace="http://hptm_fwsconsume.ws.localhost/")]
    public class hptm_fwsconsumeWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Literal wrapped style sends each parameter as an element named after the parameter
        /// inside the operation element, so renaming a parameter changes the request the service
        /// receives. The empty first argument sends an empty SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsconsume.ws.localhost/", ResponseNamespace="http://hptm_fwsconsume.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsconsume_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string IdPrenotaz, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pCourseList) {
            // Invoke finds the attributes above by this name, so it must equal the method name.
            // The twelve values are paired with parameters by position: all are strings, so a
            // swapped pair still compiles but lands under the wrong element names.
            object[] results = this.Invoke("hptm_fwsconsume_Run", new object[] {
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
                        pIDSUBJECT,
                        pCourseList});
            // results[0] is the reply's return element cast to string. A SOAP fault is thrown by
            // Invoke as a SoapException before this line.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the same twelve-field request without waiting for the reply. The callback fires on
        /// completion, and asyncState comes back on the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsconsume_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string IdPrenotaz, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pCourseList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hptm_fwsconsume_Run", new object[] {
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
                        pIDSUBJECT,
                        pCourseList}, callback, asyncState);
        }
        
        public string Endhptm_fwsconsume_Run(System.IAsyncResult asyncResult) {
            // Needs the IAsyncResult from Beginhptm_fwsconsume_Run. EndInvoke waits if the call is
            // still running and rethrows any fault from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Proxy for hptm_fwsdelreserve, with the same contract as the other proxies here: wrapped
    /// literal elements named after the parameters, and the endpoint taken from Url.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsdelreserveWSPortBinding", Namespace="http://hptm_fwsdelreserve.ws.localhost/")]
    public class hptm_fwsdelreserveWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The request is one hptm_fwsdelreserve_Run element with seven children: the six shared
        /// leading fields, then IdPrenotaz, the same element name hptm_fwsconsume_Run sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsdelreserve.ws.localhost/", ResponseNamespace="http://hptm_fwsdelreserve.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsdelreserve_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string IdPrenotaz) {
            // Example: IdPrenotaz passed as "42" becomes the last child element, with text 42,
            // because it is last in both this array and the signature.
            object[] results = this.Invoke("hptm_fwsdelreserve_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        IdPrenotaz});
            // On a normal reply this is the text of the return element; faults throw from Invoke
            // instead.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns without waiting; hand the result to Endhptm_fwsdelreserve_Run once to get the
        /// reply string.
        /// </summary>
        public System.IAsyncResult Beginhptm_fwsdelreserve_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string IdPrenotaz, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hptm_fwsdelreserve_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        IdPrenotaz}, callback, asyncState);
        }
        
        public string Endhptm_fwsdelreserve_Run(System.IAsyncResult asyncResult) {
            // Blocks until the matching call completes and rethrows any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Same pattern as the classes above; only the binding name and namespace differ.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetmenulistWSPortBinding", Namespace="http://hptm_fwsgetmenulist.ws.localhost/")]
    public class hptm_fwsgetmenulistWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The request element is hptm_fwsgetmenulist_Run, with eleven children named after the
        /// parameters. The string result comes from the reply's return child.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetmenulist.ws.localhost/", ResponseNamespace="http://hptm_fwsgetmenulist.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetmenulist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate) {
            // The string must stay equal to the method name for Invoke's lookup. pDate travels
            // last, matching its place in the signature.
            object[] results = this.Invoke("hptm_fwsgetmenulist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate});
            // Reached only when Invoke returned a parsed reply; results[0] is the return element.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhptm_fwsgetmenulist_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, System.AsyncCallback callback, object asyncState) {
            // Serialised against hptm_fwsgetmenulist_Run's parameters, so this array must keep the
            // same order as that method's.
            return this.BeginInvoke("hptm_fwsgetmenulist_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate}, callback, asyncState);
        }
        
        public string Endhptm_fwsgetmenulist_Run(System.IAsyncResult asyncResult) {
            // Pass only the IAsyncResult from Beginhptm_fwsgetmenulist_Run; errors from the call
            // are rethrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Follows the shared pattern, under its own binding name and namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetrulesWSPortBinding", Namespace="http://hptm_fwsgetrules.ws.localhost/")]
    public class hptm_fwsgetrulesWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Twelve children go inside hptm_fwsgetrules_Run. pMnuCode sits between pGmnCode and
        /// pChkType, the one position where this request differs from hptm_fwsgetmenulist_Run.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetrules.ws.localhost/", ResponseNamespace="http://hptm_fwsgetrules.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetrules_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate) {
            // Invoke pairs these twelve values with parameters by position. Moving pMnuCode here
            // without moving it in the signature would send it under another element's name.
            object[] results = this.Invoke("hptm_fwsgetrules_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate});
            // A fault is thrown by Invoke as a SoapException, so this returns only the return
            // element's text.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhptm_fwsgetrules_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pMnuCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, System.AsyncCallback callback, object asyncState) {
            // Does not wait for the reply. The callback and asyncState travel with the returned
            // IAsyncResult until Endhptm_fwsgetrules_Run collects the result.
            return this.BeginInvoke("hptm_fwsgetrules_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pMnuCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate}, callback, asyncState);
        }
        
        public string Endhptm_fwsgetrules_Run(System.IAsyncResult asyncResult) {
            // Waits for the call begun with this IAsyncResult and rethrows any transport error or
            // fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Same shape as the other proxies, under the hptm_fwsgetreserve_d binding and namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgetreserve_dWSPortBinding", Namespace="http://hptm_fwsgetreserve_d.ws.localhost/")]
    public class hptm_fwsgetreserve_dWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The smallest request in this file besides hptm_fwsdelreserve: the six shared fields plus
        /// pGmnCode, seven children in all.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgetreserve_d.ws.localhost/", ResponseNamespace="http://hptm_fwsgetreserve_d.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgetreserve_d_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode) {
            // The name must equal the method name so Invoke finds these attributes; the values
            // follow signature order.
            object[] results = this.Invoke("hptm_fwsgetreserve_d_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode});
            // Returns the return element's text; SOAP faults throw from Invoke first.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhptm_fwsgetreserve_d_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, System.AsyncCallback callback, object asyncState) {
            // Starts the seven-field request without blocking; finish it with
            // Endhptm_fwsgetreserve_d_Run.
            return this.BeginInvoke("hptm_fwsgetreserve_d_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode}, callback, asyncState);
        }
        
        public string Endhptm_fwsgetreserve_d_Run(System.IAsyncResult asyncResult) {
            // Blocks until the matching call completes, then rethrows any error or yields the
            // return string.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Follows the shared pattern under the hptm_fwsgettotalvox binding and namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="hptm_fwsgettotalvoxWSPortBinding", Namespace="http://hptm_fwsgettotalvox.ws.localhost/")]
    public class hptm_fwsgettotalvoxWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sends the same eleven element names in the same order as hptm_fwsgetmenulist_Run, but
        /// inside a hptm_fwsgettotalvox_Run element in a different namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://hptm_fwsgettotalvox.ws.localhost/", ResponseNamespace="http://hptm_fwsgettotalvox.ws.localhost/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string hptm_fwsgettotalvox_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate) {
            // Invoke finds the attributes by this string and matches the eleven values to
            // parameters by position, so both name and order must track the signature.
            object[] results = this.Invoke("hptm_fwsgettotalvox_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate});
            // results[0] is the return element; a fault never gets here, as Invoke throws it.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhptm_fwsgettotalvox_Run(string m_UserName, string m_Password, string m_Company, string pANMACTER, string pIDSYSTEM, string pLANG, string pGmnCode, string pChkType, string pIDSUBCOMP, string pIDSUBJECT, string pDate, System.AsyncCallback callback, object asyncState) {
            // Does not wait; the returned IAsyncResult must be passed once to
            // Endhptm_fwsgettotalvox_Run.
            return this.BeginInvoke("hptm_fwsgettotalvox_Run", new object[] {
                        m_UserName,
                        m_Password,
                        m_Company,
                        pANMACTER,
                        pIDSYSTEM,
                        pLANG,
                        pGmnCode,
                        pChkType,
                        pIDSUBCOMP,
                        pIDSUBJECT,
                        pDate}, callback, asyncState);
        }
        
        public string Endhptm_fwsgettotalvox_Run(System.IAsyncResult asyncResult) {
            // Waits for the call to end and rethrows whatever error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
