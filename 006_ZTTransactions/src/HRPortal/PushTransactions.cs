/*
 * Runs a background thread that periodically pushes pending transactions while the connection is
 * online. In HRPortal mode, each cycle sends up to a configured number of stored transactions as
 * one CDATA block of formatted lines through the terminal web service. An OK reply marks them all
 * sent. In every mode the cycle then triggers the GTL and HM3 resend handlers. The finally block
 * sets the next sleep: the idle interval when online with nothing pending in any of the three
 * queues, otherwise the push period. StartPushThread and StopPushThread share the static thread
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BravoNor;
using ZTUtilities;
using ZTTransactions.GalnoVo.Operations;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.HRPortal.WBSHandlingWrapper;
using CommonUtilities;
using ZTTransactions.Classes;
using System.Xml;
using ZTUtilities.ThreadManager;
using ZTUtilities.WebServiceHandling;
using ZTTransactions.Messages;

namespace ZTTransactions.HRPortal
{
    class PushTransactions
    {
        private static ZTThread thrPushTransactions;

        public static void StartPushThread()
        {
            // The period is configured in seconds; for example, 30 becomes 30000 milliseconds.
            int sleepingTimeSeconds = Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.PushTransactionsBlocksPeriod);
            int sleepingTimeMilliSeconds = sleepingTimeSeconds * 1000;
            if (thrPushTransactions == null)
            {
                thrPushTransactions = new ZTThread(PushTransactionExecutor, sleepingTimeMilliSeconds,
                    ThreadPriority.BelowNormal, "PushTransactions", 15004);
                thrPushTransactions.Start();
            }
            else
            {
                // Calling Start again with a running thread only updates its period.
                thrPushTransactions.SleepingTime = sleepingTimeMilliSeconds;
            }
        }

        public static void StopPushThread()
        {
            if (thrPushTransactions != null)
            {
                thrPushTransactions.Stop();
                // A stopped thread cannot run again, so the next StartPushThread builds a new one.
                thrPushTransactions = null;
            }
        }
        
        private static void PushTransactionExecutor()
        {
            ConnectionStatus connected = GarriRexConnectionStatus.Status;
            bool currentlyConnected = (connected == ConnectionStatus.Online);

            int currentUserTrans = 0;
            int currentGTLTrans = 0;
            int currentHM3Trans = 0;

            try
            {
                #region Not connected, keep silence
                // Returning here still runs the finally block. Because currentlyConnected is
                // false, the push period is chosen.
                if (!currentlyConnected)
                {
                    return;
                }
                #endregion

                #region HRPortal Modality
                if (ZTTransactionsManager.CurrentMode == TandAClientMode.HRPortal)
                {
                    // packetCount caps how many transactions one web service call carries.
                    int packetCount = Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.PushTransactionsMaxStamps);

                    List<Transaction> transsToSend = TransactionDbWrapper.GetAllTransactionsToSend(packetCount).ToList();
                    if (transsToSend.Count > 0)
                    {
                        string logStrings = string.Empty;
                        foreach (Transaction tr in transsToSend)
                        {
                            // Each formatted line ends with CRLF, including the last.
                            logStrings += tr.FormattedTransaction + "\r\n";
                        }
                        WBSTerminals wbsTer = new WBSTerminals();
                        XmlDocument xmlDoc = new XmlDocument();
                        System.Xml.XmlCDataSection cdataSectionlogStrings = xmlDoc.CreateCDataSection(logStrings);
                        // One time is taken before the call and used as the sent time for the
                        // whole block.
                        System.DateTime sentTime = DateTime.Now;
                        ZTWBSResponse<object> response = wbsTer.RunWBSTerminals(cdataSectionlogStrings);
                        // Any non-OK reply leaves the whole block unsent, so it is retried next
                        // cycle.
                        if (response.Status == StatusValues.OK)
                        {
                            foreach (Transaction tr in transsToSend)
                            {
                                TransactionDbWrapper.UpdateAsSent(tr, sentTime);
                            }
                        }
                    }
                    // This counts every remaining unsent transaction, not just up to packetCount,
                    // and any non-zero count keeps the push period.
                    currentUserTrans = TransactionDbWrapper.GetAllTransactionsToSend().Count();
                }
                #endregion

                #region General network resend

                // The GTL and HM3 counts are taken only from OK replies and otherwise stay 0.
                ZTWBSResponse<int> retValGTL = MessagesEventNotifiers.OnSendGTLTransactions();
                if (retValGTL.Status == StatusValues.OK)
                {
                    currentGTLTrans = retValGTL.DataContent;
                }

                ZTWBSResponse<int> retValHM3 = MessagesEventNotifiers.OnSendHM3Transactions();
                if (retValHM3.Status == StatusValues.OK)
                {
                    currentHM3Trans = retValHM3.DataContent;
                }

                #endregion
            }
            finally
            {
                // Examples: online with counts 0, 0 and 5 gives the push period, while online with
                // all counts 0 gives the idle interval. Both settings are in seconds and are
                // multiplied by 1000. If an exception escapes the try, the counts reached so far
                // are used.
                int currentSleepingTime = (currentlyConnected && currentUserTrans == 0 && currentGTLTrans == 0 && currentHM3Trans == 0 ?
                    Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.TransactionsThreadTimingIntervalSecIco) :
                    Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.PushTransactionsBlocksPeriod))*1000;

                thrPushTransactions.SleepingTime = currentSleepingTime;
            }
        }
    }
}
