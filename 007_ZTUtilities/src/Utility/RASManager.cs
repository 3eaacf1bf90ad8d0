using System;
using System.Threading;
using CommonUtilities.RAS;
using BravoNor;
using ZTUtilities.Logging;
using ZTUtilities.ThreadManager;

namespace ZTUtilities.Utility
{
    public class RASManager
    {
        static RasEntry gprsEntry;

        static ZTThread gprsRedialTh = null;

        public static void StartManager()
        {
            String gprsEntryName = Configuration.GetValue(SectionDef.GPRS, ParamDef.Connection);
            // The literal "None" in the configuration turns GPRS management off completely.
            if (gprsEntryName == "None") return;

            // Only the first successful call sets up the entry and the redial thread; later calls
            // return at once.
            if (gprsEntry != null) return;
            if (!RasEntry.Entries.Contains(gprsEntryName))
            {
                LogWriter.WriteLogEntry(gprsEntryName + " GPRS entry does not exists, check your configuration", LogLevel.Error);
                return;
            }
            gprsEntry = new RasEntry(gprsEntryName, true);
            gprsEntry.DialConnectionStatusChanged += new DialConnectionStatusChangedEventHandler(gprsEntry_DialConnectionStatusChanged);
            LogWriter.WriteLogEntry(gprsEntryName + " entry loaded", LogLevel.Debug);


            // RetryDelay is configured in seconds and converted to milliseconds for the thread
            // period.
            gprsRedialTh = new ZTThread(new Action(PPPThread), Configuration.GetValueAsInt(SectionDef.GPRS, ParamDef.RetryDelay) * 1000, ThreadPriority.BelowNormal, "GPRSController", 20005);
            gprsRedialTh.Start();
        }

        public static void StopManager()
        {
            if (gprsRedialTh != null)
                gprsRedialTh.Stop();
        }

        /// <summary>
        /// Runs once per period. A connected link is left alone unless GarriRex reports Offline; any
        /// other state, or a connected link with GarriRex offline, is hung up and redialled.
        /// </summary>
        static void PPPThread()
        {
            if (gprsEntry == null) return;

            if (gprsEntry.Connection != null)
            {
                //PPP status
                RasConnectionStatus status = gprsEntry.Connection.CurrentStatus;


                LogWriter.WriteLogEntry("GPRS connection status: " + status.ToString(), status == RasConnectionStatus.Connected ? LogLevel.Debug : LogLevel.Warning);

                //Connected and GarriRex is offline
                if (status == RasConnectionStatus.Connected)
                {
                    // Being connected is not enough: when GarriRex is offline the link is still hung
                    // up and redialled.
                    if (GarriRexConnectionStatus.Status != ConnectionStatus.Offline)
                        return;

                    LogWriter.WriteLogEntry("GPRS connected but GarriRex is offline, try reconnection", LogLevel.Warning);
                }

                //Hangup the connection
                RasResult hangupResult = gprsEntry.Hangup();
                // A failed hangup is only logged; the dial below is still attempted.
                if (hangupResult != RasResult.Success)
                    LogWriter.WriteLogEntry("RAS Hangup error: " + hangupResult, LogLevel.Error);


            }
            //Start dial
            LogWriter.WriteLogEntry("Starting RAS Dial on " + gprsEntry.Name, LogLevel.Forced);
            RasResult dialResult = gprsEntry.TryDial();
            if (dialResult != RasResult.Success)
                LogWriter.WriteLogEntry("RAS Dial error: " + dialResult.ToString(), LogLevel.Error);


        }

        /// <summary>
        /// Status changes from dialing are only traced, and the result is added only when it is not
        /// Success.
        /// </summary>
        static void gprsEntry_DialConnectionStatusChanged(object sender, RasConnectionStatus status, RasResult result)
        {
            String logStr = "GPRS connection status: " + status.ToString();
            if (result != RasResult.Success)
                logStr += ", result: " + result.ToString();

            LogWriter.WriteLogEntry(logStr, LogLevel.Debug);

        }
    }
}
