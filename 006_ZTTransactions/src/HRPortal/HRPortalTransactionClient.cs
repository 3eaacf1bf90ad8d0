/*
 * Controls the HR portal link. Start runs the keep-alive and the push thread only when IsStartable
 * passes, and Stop halts both. SendTrans stores a transaction in the local database, and
 * TestConnection sends a one-off keep-alive. The keep-alive object is created once and reused by
 * later Start calls.
 */
using System;
using BravoNor;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.Classes;
using ZTTransactions.HRPortal.WBSHandlingWrapper;
using ZTUtilities.Utility;
using ZTUtilities.VersioningControl;

namespace ZTTransactions.HRPortal
{
    internal class HRPortalTransactionClient
    {
        private HRPortalKeepAlive _keepAlive;

        public void Start()
        {
            if (IsStartable())
            {
                if (_keepAlive == null)
                {
                    _keepAlive = new HRPortalKeepAlive();
                }

                _keepAlive.Start();

                PushTransactions.StartPushThread();
            }
            else
            {
                // Reached when the protocol is disabled in configuration or the root URI is not a
                // well-formed absolute URI.
                throw new Exception("HRPortal client is not correctly configured");
            }
        }

        public void Stop()
        {
            if (_keepAlive != null)
                _keepAlive.Stop();

            PushTransactions.StopPushThread();
        }

        public long SendTrans(Transaction tran)
        {
            // Only inserts the transaction locally; the returned value is the key produced by the
            // insert.
            long key = TransactionDbWrapper.Insert(tran);
            return key;
        }

        public bool TestConnection(out string response)
        {
            WBSKeepAlive wbsKeepAlive = new WBSKeepAlive();
            ZTUtilities.WebServiceHandling.ZTWBSResponse<System.Collections.Generic.List<string>> result = wbsKeepAlive.RunKeepAlive(AssemblyInformation.MainApplicationDisplayNameVersion + " CONNECTION TEST", string.Empty);

            // Any status up to and including ParseError counts as success, so a reply that arrived
            // but could not be parsed still passes the test.
            if (result.Status <= ZTUtilities.WebServiceHandling.StatusValues.ParseError)
            {
                response = CommonUtilities.Localization.Localize.GetStringLocalized("GLOBAL", "ConnectionTestOK", "Connection test succeeded!");
            }
            else
            {
                response = result.FormattedErrorMessage;
            }

            return result.Status <= ZTUtilities.WebServiceHandling.StatusValues.ParseError;
        }

        private bool IsStartable()
        {
            bool isActivationSCI = Configuration.GetValueAsBool(SectionDef.HRPortal, ParamDef.ProtocolEnabled);
            bool isValidIp = Uri.IsWellFormedUriString(ParseUri.GetHRPortalRootUri(), UriKind.Absolute);
            return isActivationSCI && isValidIp;
        }
    }
}
