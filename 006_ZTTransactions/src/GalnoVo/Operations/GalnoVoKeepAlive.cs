/*
 * Polls the GalnoVo server on a background ZTThread, sends a keep-alive request, parses the reply
 * and adjusts the polling period to the result. Start must run before anything else: it loads the
 * configured mode into the static currentMode and creates the thread. The mode and status are
 * statics shared with the other GalnoVoHttpGet subclasses. Each cycle goes from KeepAliveExecutor
 * through DoHttpGetRequest and ParseHttpResponse. The parse result moves the status between
 * Responding, Downloading, Recovering and NotResponding, can start a batch send, and can hand
 * accumulated KeepAliveParser data to ZTTransactionsManager.
 */
using System;
using System.Threading;

using CommonUtilities;
using ZTUtilities;
using ZTUtilities.Logging;
using BravoNor;
using ZTUtilities.Utility;
using ZTUtilities.ThreadManager;
using ZTTransactions.Classes;

namespace ZTTransactions.GalnoVo.Operations
{	
	/// <summary>
	/// Class that periodically polls the GalnoVo server and handles its responses.
	/// </summary>
	internal class GalnoVoKeepAlive: GalnoVoHttpGet
	{
        /// <summary>
        /// While a file or command is being downloaded, the thread sleeps this many milliseconds
        /// between polls. This value is assigned directly and is not multiplied by 1000.
        /// </summary>
        private const int DOWNLOADING_KEEPALIVE_PERIOD = 100;
        /// <summary>
        /// Lower bound, in seconds, for a server-supplied idle period. A server value of 2 becomes
        /// 5, so the thread sleeps 5000 ms.
        /// </summary>
        private const int MINUMUM_IDLE_KEEPALIVE_PERIOD = 5;

		private ZTThread thrGalnoVoKeepAlive;
		private GalnoVoBatch _batchOperation;
		/// <summary>
		/// Feedback suffix such as "&amp;file=ok", set by the previous parse and appended to the
		/// next keep-alive command. It is cleared only after a request succeeds, so it is resent
		/// until one does.
		/// </summary>
		private string addCommandTags = string.Empty;

		public GalnoVoKeepAlive(GalnoVoBatch batchOperation)
		{
			_batchOperation = batchOperation;
		}
		
		public void Start()
		{
            // Also sets currentMode, which GalnoVoOnline reads, so the mode takes effect as soon
            // as Start is called.
            currentMode = (GalnoVoMode)Configuration.GetValueAsEnum(SectionDef.GalnoVo, ParamDef.TransactionMode, typeof(GalnoVoMode));
            // The configured period is in seconds. This local timeout shadows the inherited field,
            // so the field keeps its value.
            int timeout = Configuration.GetValueAsInt(SectionDef.GalnoVo, ParamDef.KeepAliveBlocksPeriod) * 1000;
			if (thrGalnoVoKeepAlive == null)
			{
				//Creates and starts a new thread
				thrGalnoVoKeepAlive= new ZTThread(KeepAliveExecutor,
				                                 timeout,
				                                 ThreadPriority.BelowNormal,
				                                 "GalnoVoKeepAlive",
				                                 2501);
				thrGalnoVoKeepAlive.Start();
			}
			else
			{
				// A second Start on a running thread only reloads the mode and period.
				thrGalnoVoKeepAlive.SleepingTime = timeout;
			}
		}
		
		/// <summary>
		/// Stops keepAlive processing.
		/// </summary>
		public void Stop()
		{
			if (thrGalnoVoKeepAlive != null)
			{
				thrGalnoVoKeepAlive.Stop();
				// A stopped thread cannot run again, so the next Start builds a new one.
				thrGalnoVoKeepAlive = null;
			}
		}

		private void KeepAliveExecutor()
		{
            try
            {
                string urlcommand = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.KeepAliveMessage);
                // The keep-alive template gets no transaction data, only the current time.
                Command = DataFormatter.FormatGalnoVoData(urlcommand, string.Empty, string.Empty, DateTime.Now);
                Command += addCommandTags;

                int attempts = Configuration.GetValueAsInt(SectionDef.GalnoVo, ParamDef.KeepAliveMaxCallsAttempts);
                int attemptsWaitMilliseconds = Configuration.GetValueAsInt(SectionDef.GalnoVo, ParamDef.KeepAliveCallsAttemptsBlocksPeriod);

                int counter = 0;
                // Tries up to attempts times and stops at the first success. With attempts = 3 and
                // every call failing, the loop sleeps after each failure and sets NotResponding
                // after the third. If attempts is 0, no request is sent and the status is
                // unchanged.
                while (counter++ < attempts && !DoHttpGetRequest())
                {
                    // After a failure, later failures are logged as warnings until
                    // DoHttpGetRequest succeeds and resets this flag.
                    logErrorAsWarning = true;
                    Thread.Sleep(attemptsWaitMilliseconds);
                    // If we've made all attemps, change GalnoVo status using the first way to know GalnoVo status.
                    if (counter == attempts)
                        currentStatus = Status.NotResponding;
                }

                // A successful request sets Responding, so this branch runs only when the server
                // answered during this cycle.
                if (currentStatus == Status.Responding)
                {
                    addCommandTags = string.Empty;
                    ParseHttpResponse();

                    if (currentStatus != Status.Downloading)
                    {
                        // In Online mode a batch runs only when the status has just changed to
                        // Responding, to send what was stored while the server was unreachable. In
                        // Offline mode a batch runs every cycle.
                        if ((IsStatusChanged && currentMode == GalnoVoMode.Online) || currentMode == GalnoVoMode.Offline)
                        {
                            _batchOperation.DoBatchBlock();
                        }
                    }
                }

                // Downloading is skipped so the indicator does not flicker during fast polling.
                // Any other non-Responding status, Recovering included, reports Offline.
                if (ZTTransactionsManager.CurrentMode == TandAClientMode.GalnoVo && currentStatus != Status.Downloading)
                {
                    GarriRexConnectionStatus.SetNewStatus(currentStatus == Status.Responding ? ConnectionStatus.Online : ConnectionStatus.Offline);
                }
            }
            catch(Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error processing GalnoVo KeepAlive block");
            }
		}

        private void ParseHttpResponse()
        {
            KeepAliveParser keepAliveParser = new KeepAliveParser(HttpResponse);
            keepAliveParser.DoParse();

            if (keepAliveParser.DataReceived)
            {
                if (keepAliveParser.DateTimeServer != DateTime.MinValue)
                {
                    // A DateTime.MinValue from the parser means no server time was sent, so the
                    // clock is left alone.
                    CommonUtilities.OS.SysTime.UpdateSystemTime(0, keepAliveParser.DateTimeServer);
                }

                if (keepAliveParser.FileReceived || keepAliveParser.CommandReceived)
                {
                    currentStatus = Status.Downloading;
                    // Switches to fast polling so the next chunk is fetched about 100 ms later.
                    thrGalnoVoKeepAlive.SleepingTime = DOWNLOADING_KEEPALIVE_PERIOD;
                    // If both flags are set, only the command result is reported.
                    if (keepAliveParser.CommandReceived)
                    {
                        AddFeedbackToNextRequest(true, keepAliveParser.IsCommandError);
                    }
                    else if (keepAliveParser.FileReceived)
                    {
                        AddFeedbackToNextRequest(false, keepAliveParser.IsFileError);
                    }
                    
                    if (keepAliveParser.Recover)
                    {
                        currentStatus = Status.Recovering;
                        // Resends stored transactions starting from the server-given date and the
                        // last transaction id the parser saw.
                        int tRecovered = ZTTransactionsManager.RecoverTransactionsFrom(keepAliveParser.RecoverFrom, KeepAliveParser.LastTransactionId);
                        if (tRecovered > 0)
                        {
                            LogWriter.WriteLogEntry(String.Format("Recovering {0} transactions from {1:dd/MM/yyyy}", tRecovered, keepAliveParser.RecoverFrom), LogLevel.Warning);
                        }
                    }
                }
                else
                {
                    currentStatus = Status.Responding;
                    // The server period is in seconds. Zero falls back to the configured period;
                    // any other value is raised to at least MINUMUM_IDLE_KEEPALIVE_PERIOD.
                    int periodToUse = keepAliveParser.KeepAlivePeriod;
                    if (periodToUse == 0)
                    {
                        periodToUse = Configuration.GetValueAsInt(SectionDef.GalnoVo, ParamDef.KeepAliveBlocksPeriod);
                    }
                    else
                    {
                        periodToUse = Math.Max(periodToUse, MINUMUM_IDLE_KEEPALIVE_PERIOD);
                    }
                    thrGalnoVoKeepAlive.SleepingTime = periodToUse * 1000;
                }
            }

            // KeepAliveParser keeps its lists in static state across responses. They are handed
            // over only when ReleaseData is set, even if this response carried no data.
            if (KeepAliveParser.ReleaseData)
            {
                ZTTransactionsManager.OnAsyncDataReceived(new AsyncDataReceivedEventArgs(
                    KeepAliveParser.Reasons,
                    KeepAliveParser.Alarms,
                    KeepAliveParser.Subjects,
                    KeepAliveParser.Badges,
                    KeepAliveParser.Holidays,
                    KeepAliveParser.Badges.ConvertAll<WhiteListedBadge>(wlb => wlb.ToWhiteListed()),
                    KeepAliveParser.IsIncremental));
                // Clearing the lists and both flags keeps the next delivery from repeating this
                // data or keeping it marked incremental.
                KeepAliveParser.ClearLists();
                KeepAliveParser.ReleaseData = false;
                KeepAliveParser.IsIncremental = false;
            }
        }

        /// <summary>
        /// Builds "&amp;cmd=" or "&amp;file=" followed by "ok" or "error". For example, a failed
        /// file gives "&amp;file=error".
        /// </summary>
        private void AddFeedbackToNextRequest(bool isCommand, bool isError)
        {
            if (isCommand)
            {
                addCommandTags = "&cmd=";
            }
            else
            {
                addCommandTags = "&file=";
            }

            if (isError)
            {
                addCommandTags += "error";
            }
            else
            {
                addCommandTags += "ok";
            }
        }        
	}
}
