/*
 * Describes one push message type: its label, whether it is stateless, an optional stateful group,
 * the conditions it needs to run and the delegate that runs it. MessagesProcessor reads
 * IsProcessable and NeedOnline to decide whether a message may run. It then calls Executor to get
 * a status and uses IsStateless to choose the acknowledgement.
 */
using System;
using System.Collections.Generic;
using ZTUtilities.VersioningControl;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Messages {

    /// <summary>
    /// Class with all the information necessary for a message and how it is processed.
    /// </summary>
    class MessageDefinition {
        /// <summary>
        /// Delegate to be used by the Executor property; it executes the message action
        /// and returns the execution status.
        /// </summary>
        /// <returns></returns>
        public delegate StatusValues ActionSender();


        #region Labels

        private string _messageStringDef;
        public string MessageStringDef {
            get { return this._messageStringDef; }
        }
        #endregion


        #region IsStateless

        /// <summary>
        /// Defaults to true, so a definition that never sets it is acknowledged as
        /// StatelessProcessed.
        /// </summary>
        private bool _isStateless = true;
        public bool IsStateless {
            get { return this._isStateless; }
            set { this._isStateless = value; }
        }
        #endregion


        #region LogicStatefulGroup

        private string _logicStatefulGroup = string.Empty;
        public string LogicStatefulGroup {
            get { return this._logicStatefulGroup; }
            set { this._logicStatefulGroup = value; }
        }
        #endregion


        #region IsProcessable

        private bool _needOnline;
        private bool _needHRPortal;
        private bool _needHRPortalStandalone;
        private List<WebApp> _requiredWebApps;

        /// <summary>
        /// Combines three checks with AND. If NeedHRPortalClient is set, the mode must be Both or
        /// HRPortal. If NeedHRPortalClientStandalone is set, the mode must be exactly HRPortal,
        /// even when NeedHRPortalClient is not set. A non-null RequiredWebApps list needs at least
        /// one app for which ApplicationInfoDictionary returns info. Example: both flags set with
        /// mode Both gives false. An empty list gives false; a null list adds no condition.
        /// </summary>
        public bool IsProcessable {
            get {
                bool processableMode = true;
                if (this._needHRPortal)
                    processableMode = ZTTransactionsManager.CurrentMode == TandAClientMode.Both
                                        || ZTTransactionsManager.CurrentMode == TandAClientMode.HRPortal;

                if (this._needHRPortalStandalone)
                    processableMode &= ZTTransactionsManager.CurrentMode == TandAClientMode.HRPortal;

                if (this._requiredWebApps != null) {
                    bool processableWebApp = false;
                    foreach (WebApp app in this._requiredWebApps) {
                        processableWebApp |= (ApplicationInfoDictionary.GetApplicationInfo(app) != null);
                    }
                    processableMode &= processableWebApp;
                }
                return processableMode;
            }
        }

        public bool NeedOnline {
            get { return this._needOnline; }
            set { this._needOnline = value; }
        }

        public bool NeedHRPortalClient {
            get { return this._needHRPortal; }
            set { this._needHRPortal = value; }
        }

        public bool NeedHRPortalClientStandalone {
            get { return this._needHRPortalStandalone; }
            set { this._needHRPortalStandalone = value; }
        }

        public List<WebApp> RequiredWebApps {
            get { return this._requiredWebApps; }
            set { this._requiredWebApps = value; }
        }

        #endregion


        #region Executor

        private ActionSender _executor;
        /// <summary>
        /// ProcessMessage calls this delegate without a null check once a definition is found and
        /// processable, so every such definition needs one.
        /// </summary>
        public ActionSender Executor {
            get { return this._executor; }
            set { this._executor = value; }
        }
        #endregion


        #region DiscardOnStartup

        private bool _discardOnStartup;
        public bool DiscardOnStartup {
            get { return this._discardOnStartup; }
            set { this._discardOnStartup = value; }
        }
        #endregion


        public MessageDefinition(string messageStringDef) {
            this._messageStringDef = messageStringDef;
        }
    }
}
