/*
 * Runs the queued push messages from MessagesTable one at a time on a background ZTThread. Each
 * pass of ProcessMessagesExecutor reads the unprocessed rows again and picks one. ProcessMessage
 * then runs that message's Executor and turns the returned status into an acknowledgement, a retry
 * or a skip. StartProcessor and StopProcessor share the static thread reference, and the period is
 * configured in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BravoNor;
using ZTUtilities;
using ZTUtilities.Logging;
using ZTUtilities.ThreadManager;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Messages {
    class MessagesProcessor {
        private static ZTThread thrProcessMessages = null;

        /// <summary>
        /// Process a message
        /// </summary>
        /// <param name="processingMessage"></param>
        /// <returns> true if message has been processed and false if not (an exception has occurred)</returns>
        private static bool ProcessMessage(Message processingMessage) {
            LogWriter.WriteLogMessageStartProcessing(processingMessage.IdMessage, processingMessage.CpRowNum, processingMessage.MnMessage);

            // A message with no definition is acknowledged as UnknownMessage and counts as
            // handled, so it is never retried.
            MessageDefinition msgDef = processingMessage.DefinitionProperties;
            if (msgDef == null) {
                processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.UnknownMessage);
                WriteLogMessage(processingMessage, LogLevel.Info, StatusValues.OperationRejected, " (Unknown Message)");
                return true;
            }

            // A message that is not processable in the current mode or web app set is acknowledged
            // as Unprocessable rather than retried.
            if (!processingMessage.DefinitionProperties.IsProcessable) {
                processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.Unprocessable);
                WriteLogMessage(processingMessage, LogLevel.Warning, StatusValues.Unprocessable, " (Not processable)");
                return true;
            }

            // OK and IntegrationRejected both finish the message; the stateless flag only decides
            // which acknowledgement code is used.
            StatusValues status = msgDef.Executor();
            switch (status) {
                case StatusValues.OK:
                case StatusValues.IntegrationRejected:
                    if (msgDef.IsStateless)
                        processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.StatelessProcessed);
                    else
                        processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.StatefulProcessed);
                    WriteLogMessage(processingMessage, (status == StatusValues.OK ? LogLevel.Warning : LogLevel.Info), status, string.Empty);
                    return true;
                case StatusValues.ApplicationNotFound:
                    processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.NoTargetApplication);
                    WriteLogMessage(processingMessage, LogLevel.Info, status, string.Empty);
                    return true;
                // Connection and exception statuses go through SetMessageForRetry, which returns
                // true only once the retry limit is reached. Until then the message stays
                // unprocessed and is skipped for the rest of this run. The log shows the limit as
                // at least 1.
                case StatusValues.KO_OFFLINE:
                case StatusValues.EX_PROTOCOL:
                case StatusValues.EX:
                    bool msgDiscarded = SetMessageForRetry(processingMessage);
                    WriteLogMessage(processingMessage, LogLevel.Debug, status, ", Retry:" + processingMessage.RetryCount + "/" + Math.Max(1, Configuration.GetValueAsInt(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorMaxRetries)));
                    return msgDiscarded;
                case StatusValues.InvalidInput:
                    processingMessage.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.ProcessingError);
                    WriteLogMessage(processingMessage, LogLevel.Debug, status, string.Empty);
                    return true;
                default:
                    // An unlisted status leaves the message unprocessed and returns false, so it
                    // stays queued and is picked again on the next run.
                    return false; // anomalous case
            }
        }

        private static void WriteLogMessage(Message msg, LogLevel level, StatusValues status, string response) {
            LogWriter.WriteLogMessageProcessing(level, msg.IdMessage, msg.CpRowNum, msg.MnMessage, msg.MsgAcknowledgement.ToString(), status + response);
        }

        /// <summary>
        /// Calls IncrementRetry, then compares RetryCount with the configured maximum. Example:
        /// with a maximum of 3, a count of 3 gets ProcessingError and returns true, while a count
        /// of 2 returns false and stays pending. A maximum of 0 or less makes the first failure
        /// final.
        /// </summary>
        private static bool SetMessageForRetry(Message msg) {
            msg.IncrementRetry();
            int retries = Configuration.GetValueAsInt(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorMaxRetries);
            bool msgOverRetries = (msg.RetryCount >= retries) ? true : false;

            if (msgOverRetries) {
                msg.SetAsProcessedAndAcknoledgementById(Message.Acknowledgement.ProcessingError);
            }

            return msgOverRetries;
        }

        #region Processor control

        /// <summary>
        /// Starts the messages processor
        /// </summary>
        public static void StartProcessor() {
            // If the thread already exists, only its sleep period is updated; no second thread is
            // started.
            int period = Configuration.GetValueAsInt(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorBlocksPeriod) * 1000; //seconds to ms
            if (thrProcessMessages == null) {
                thrProcessMessages = new ZTThread(new Action(ProcessMessagesExecutor), period, ThreadPriority.BelowNormal, "ProcessMessages", 10003);
                thrProcessMessages.Start();
            } else
                thrProcessMessages.SleepingTime = period;
        }

        /// <summary>
        /// Stops the messages processor
        /// </summary>
        public static void StopProcessor() {
            // A stopped thread cannot run again, so the next StartProcessor builds a new one.
            if (thrProcessMessages != null)
                thrProcessMessages.Stop();
            thrProcessMessages = null;
        }

        private static void ProcessMessagesExecutor() {
            // Holds the names whose message failed in this run. Every later message with the same
            // MnMessage is skipped until the next run, so one failing message holds back the rest
            // of its name.
            bool continueProccessing = true;
            List<string> mnMessagesOnError = new List<string>();
            while (continueProccessing) {
                // The table is queried on every pass, because each finished message drops out of
                // the MSGPROCESSED=0 set.
                List<Message> msgList = MessagesTable.GetAllToBeProcessed();
                // While the connection is not Online, messages whose definition needs it are
                // filtered out. Messages with no definition stay in, so they can still be
                // acknowledged as UnknownMessage.
                if (GarriRexConnectionStatus.Status != ConnectionStatus.Online)
                    msgList = msgList.Where(msg => msg.DefinitionProperties == null || !msg.DefinitionProperties.NeedOnline).ToList();
                Message processingMessage = msgList.Find(msg => !mnMessagesOnError.Contains(msg.MnMessage));
                // The loop ends when no eligible message remains.
                if (processingMessage != null) {
                    bool processed = ProcessMessage(processingMessage);
                    if (!processed)
                        mnMessagesOnError.Add(processingMessage.MnMessage);
                } else
                    continueProccessing = false;
            }
        }
        #endregion
    }
}
