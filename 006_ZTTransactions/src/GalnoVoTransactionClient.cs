/*
 * Starts and stops GalnoVo transaction sending when configuration allows, sends single
 * transactions, and tests the connection. Start does nothing unless the protocol is enabled and
 * the root URI is a well-formed absolute URI. The batch sender and keep-alive are built on the
 * first startable call and reused afterwards. TestConnection sends one keep-alive payload and
 * returns a readable result text through its out parameter.
 */
using System;
using System.Linq;
using ZTTransactions.Classes;
using ZTUtilities.Utility;
using BravoNor;
using ZTTransactions.GalnoVo;
using ZTTransactions.GalnoVo.Operations;
using CommonUtilities;
using CommonUtilities.Localization;

namespace ZTTransactions
{
    /// <summary>
    /// Owns the GalnoVo keep-alive loop and the batch sender it drives; online sends bypass both and
    /// go through a fresh GalnoVoOnline per call.
    /// </summary>
    class GalnoVoTransactionClient
    {
        private GalnoVoKeepAlive _keepAlive;
        private GalnoVoBatch _batch;

        public void Start()
        {
            if (IsStartable())
            {
                // Objects are created only on the first startable Start, and later calls restart
                // the same keep-alive.
                if (_keepAlive == null)
                {
                    _batch = new GalnoVoBatch();
                    _keepAlive = new GalnoVoKeepAlive(_batch);
                }
                _keepAlive.Start();
            }
        }
        public void Stop()
        {
            // Calling Stop before any successful Start does nothing.
            if (_keepAlive != null)
            {
                _keepAlive.Stop();
            }
        }
        public long SendTrans(Transaction tran)
        {
            GalnoVoOnline oper = new GalnoVoOnline();
            return oper.DoOnlineBlock(tran);
        }
        public bool TestConnection(out string response)
        {
            try
            {
                String serializationFormat = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.KeepAliveMessage);
                String firstPayload = DataFormatter.FormatGalnoVoData(serializationFormat, String.Empty,String.Empty, DateTime.Now);
                // Any '$' left in the formatted payload fails the test with "Unknown tag" before
                // any request is made.
                if (firstPayload.Contains("$"))
                    throw new FormatException("Unknown tag");
                HttpRequest request = new HttpRequest(ParseUri.GetGalnoVoUri(firstPayload));
                bool RetVal = request.MakeRequest();
                if (RetVal)
                {
                    response = Localize.GetStringLocalized("GLOBAL", "ConnectionTestOK", "Connection test succeeded!");
                }
                else
                {
                    // On failure the raw response text goes back to the caller instead of a
                    // localized message.
                    response = request.Response;
                }
                return RetVal;
            }
            catch (Exception ex)
            {
                // Every exception becomes a false result, with its message as the response.
                response = ex.Message;
                return false;
            }
        }
        private bool IsStartable()
        {
            bool enabled = Configuration.GetValueAsBool(SectionDef.GalnoVo, ParamDef.ProtocolEnabled);
            bool galnoVoInfoPresent = Uri.IsWellFormedUriString(ParseUri.GetGalnoVoRootUri(), UriKind.Absolute);
            return (enabled && galnoVoInfoPresent);
        }
    }
}
