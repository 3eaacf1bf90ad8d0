/*
 * Static entry point for attendance transactions. Start reads which protocols are enabled and sets
 * the mode from them. It then prepares the transaction format and table, creates and starts the
 * GalnoVo and/or HRPortal clients, creates the messages table, discards pending restart messages
 * and starts the message processor. SendTransaction routes each transaction by that mode. The mode
 * and both client fields are static and shared by every method; the mode stays None until Start
 * sets it.
 */
using System;
using BravoNor;
using ZTTransactions.Classes;
using ZTUtilities;
using ZTUtilities.Logging;
using ZTUtilities.Utility;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions
{
    /// <summary>
    /// Class to Store / Load from database TAs
    /// </summary>
    public class ZTTransactionsManager
    {
        public delegate void AsyncDataReceivedEventHandler(object sender, AsyncDataReceivedEventArgs e);
        public delegate void AsyncTransactionSentEventHandler(object sender, string[] uniqueIdList);

        public static event AsyncDataReceivedEventHandler AsyncDataReceivedFromServer;

        /// <summary>
        /// Set only by Start; it selects which client is started and which one SendTransaction
        /// uses.
        /// </summary>
        private static TandAClientMode currentMode = TandAClientMode.None;
        internal static TandAClientMode CurrentMode { get { return currentMode; } }

        private static HRPortal.HRPortalTransactionClient hrPortalClient = null;
        private static GalnoVoTransactionClient galnoVoClient = null;

        /// <summary>
        /// Configures and starts Transactions Client Service
        /// </summary>
        public static bool Start()
        {
            try
            {
                // set current mode
                bool useGalnoVo = Configuration.GetValueAsBool(SectionDef.GalnoVo, ParamDef.ProtocolEnabled);
                bool useHRPortal = Configuration.GetValueAsBool(SectionDef.HRPortal, ParamDef.ProtocolEnabled);

                // Since useHRPortal != false is the same as useHRPortal, this covers four cases:
                // both enabled gives Both, only GalnoVo gives GalnoVo, only HRPortal gives
                // HRPortal, and neither gives None.
                if (useGalnoVo && useHRPortal != false)
                    currentMode = TandAClientMode.Both;
                else if (useGalnoVo)
                    currentMode = TandAClientMode.GalnoVo;
                else if (useHRPortal)
                    currentMode = TandAClientMode.HRPortal;
                else
                    currentMode = TandAClientMode.None;

                // load configuration
                Classes.Transaction.UpdateFormat();
                
                // The transaction table is created before any client starts.
                ClassDbWrappers.TransactionDbWrapper.CreateTable();

                // create protocol client
                if (galnoVoClient == null)
                    if (currentMode == TandAClientMode.GalnoVo || currentMode == TandAClientMode.Both)
                        galnoVoClient = new GalnoVoTransactionClient();
                // An existing client is kept rather than replaced, including one created earlier
                // by a connection test.
                if (hrPortalClient == null)
                    if (currentMode == TandAClientMode.HRPortal || currentMode == TandAClientMode.Both)
                        hrPortalClient = new HRPortal.HRPortalTransactionClient();

                LogWriter.WriteLogEntry("Active client(s): " + currentMode, LogLevel.Info);

                // start protocol client
                if (currentMode == TandAClientMode.GalnoVo || currentMode == TandAClientMode.Both)
                {
                    galnoVoClient.Start();
                    LogWriter.WriteLogEntry("GalnoVo client started correctly", LogLevel.Info);
                }

                if (currentMode == TandAClientMode.HRPortal || currentMode == TandAClientMode.Both)
                {
                    hrPortalClient.Start();
                    LogWriter.WriteLogEntry("HRPortal client started correctly", LogLevel.Info);
                }

                // The messages table must exist before restart messages are discarded, and both
                // happen before the processor starts.
                Messages.MessagesTable.CreateTable();
                Messages.MessagesDictionary.DiscardRestartMessages();
                Messages.MessagesProcessor.StartProcessor();

                // Returns false when no protocol is enabled, even though the message processor has
                // been started.
                return (currentMode != TandAClientMode.None);
            }
            catch (Exception ex)
            {
                // Any exception returns false. Steps completed before the exception are not
                // undone.
                ExceptionManager.ManageClassException(ex, "Error starting transaction client");
                return false;
            }
        }

        /// <summary>
        /// Finalizes client processes
        /// </summary>
        public static void Stop()
        {
            // Stops every client that exists, including one created only by a connection test.
            if (galnoVoClient != null)
                galnoVoClient.Stop();

            if (hrPortalClient != null)
                hrPortalClient.Stop();

            // The message processor is stopped after both clients.
            Messages.MessagesProcessor.StopProcessor();
        }

        #region Internal TA handling

        /// <summary>
        /// Store TA in database and writes it on selected client
        /// </summary>
        public static long SendTransaction(string idTicket, string idReason, Direction direction, DateTime timeStamp)
        {
            // Every transaction sent through here is typed as Attendance.
            Classes.Transaction transaction = new Transaction(idTicket, idReason, direction, timeStamp, TransactionType.Attendance);

            // In Both mode transactions go through the GalnoVo client only.
            if (currentMode == TandAClientMode.GalnoVo || currentMode == TandAClientMode.Both)
                return galnoVoClient.SendTrans(transaction);
            else if (currentMode == TandAClientMode.HRPortal)
                return hrPortalClient.SendTrans(transaction);
            else
            {
                LogWriter.WriteLogEntry("ZTTransactionManager is not running", LogLevel.Error);
                // With no active client, the transaction is only inserted into the local table,
                // and the insert's return value is passed back.
                return ClassDbWrappers.TransactionDbWrapper.Insert(transaction);
            }
        }

        /// <summary>
        /// Builds the client on demand, so a connection can be tested before Start or when GalnoVo is
        /// disabled.
        /// </summary>
        public static bool GalnoVoTestConnection(out string response)
        {
            if (galnoVoClient == null)
                galnoVoClient = new GalnoVoTransactionClient();
            return galnoVoClient.TestConnection(out response);
        }

        public static bool HRPortalTestConnection(out string response)
        {
            if (hrPortalClient == null)
                hrPortalClient = new HRPortal.HRPortalTransactionClient();
            return hrPortalClient.TestConnection(out response);
        }
        #endregion

        #region Internal TA recovering for allowed interruptions

        internal static int RecoverTransactionsFrom(DateTime dtRecoverFrom, long maxTransactionId)
        {
            // Returns the count given by the database wrapper. The wrapper marks transactions as
            // not sent again, selected by the start time and the maximum transaction id.
            return ClassDbWrappers.TransactionDbWrapper.UpdateAsNotSentAllNextToDateTime(dtRecoverFrom, maxTransactionId);
        }

        #endregion

        #region Internal Database Maintenance

        /// <summary>
        /// Deletes old transactions
        /// </summary>
        internal static StatusValues CleanTransactionTable()
        {
            // The retention period is read from configuration in days. A failed delete yields
            // retryNeeded.
            if (ClassDbWrappers.TransactionDbWrapper.DeleteOlderThanDays(Configuration.GetValueAsInt(SectionDef.TransactionsManager, ParamDef.TransactionsPersistence)))
                return StatusValues.OK;
            return StatusValues.retryNeeded;
        }
        #endregion

        internal static bool OnAsyncDataReceived(AsyncDataReceivedEventArgs e)
        {
            // Copying the event to a local variable keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            AsyncDataReceivedEventHandler handler = AsyncDataReceivedFromServer;
            bool hasHandlers = handler != null;
            if (hasHandlers)
                handler(null, e);
            // Tells the caller whether any subscriber received the data. The sender passed to
            // subscribers is always null.
            return hasHandlers;
        }
    }
}
