/*
 * Maps message strings from the messages table to definitions. Each definition says what the
 * message needs (network, HR portal client, standalone client, particular web apps) and holds an
 * Executor that returns a StatusValues. The list is built lazily on the first call to either
 * public method and is then reused. Executors with several steps stop at the first status greater
 * than OK and return it. The restart, reboot and power-off definitions are flagged
 * DiscardOnStartup, so their pending copies can be marked as handled at startup instead of being
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor;
using ZTUtilities.VersioningControl;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Messages
{
    internal static class MessagesDictionary
    {
        /// <summary>
        /// These constants are the lookup keys. GetDefintion matches them with an exact,
        /// case-sensitive string comparison.
        /// </summary>
        public const string HRPORTALINFO_CHANGED = "portalchanged";
        public const string SUBJECTS_CHANGED = "subjectschanged";
        public const string WHITELIST_CHANGED = "whitelistchanged";
        public const string ALARMS_CHANGED = "alarmschanged";
        public const string REASONS_CHANGED = "reasonschanged";
        public const string HOLIDAYS_CHANGED = "holidayschanged";
        public const string RESTART_APPLICATION = "restartapplication";
        public const string RESTART_WINCE = "restartterminal";
        public const string POWER_OFF = "poweroff";
        public const string CLEAN_TABLES = "cleantables";
        public const string NOTIFY_CHANGED = "notifychanged";
        public const string GTL_GET_CONFIGURATIONS = "GTLconfigurationchanged";
        public const string GTL_GET_EMPLOYEES = "GTLemployeeschanged";
        public const string GTL_GET_ENTITIES = "GTLentitieschanged";        
        public const string CLEAN_TEMP = "cleantemp";
        public const string REGISTER_TERMINAL = "registerterminal";
        public const string HM3_GET_CONFIGURATIONS = "HM3configurationchanged";
        public const string HM3_DELIVERY_DOWNLOAD = "HM3deliverydownload";        
        /// <summary>
        /// The NOTIFY__ strings are not lookup keys. They are passed as arguments to the HM3
        /// notifier by two of the executors below.
        /// </summary>
        public const string NOTIFY__HM3_GET_CONFIGURATIONS = "run HM3 configuration download";
        public const string NOTIFY__HM3_DELIVERY_DOWNLOAD = "run HM3 delivery data download";

        /// <summary>
        /// Stays null until first use; LoadDefinitions then fills it once.
        /// </summary>
        private static List<MessageDefinition> _internalMessages;

        public static void DiscardRestartMessages()
        {
            if (_internalMessages == null)
                LoadDefinitions();

            // Selects the restart, reboot and power-off definitions. The query is lazy and runs
            // when the loop below enumerates it.
            var restartMessages = _internalMessages.Where(m => m.DiscardOnStartup);

            // Every pending message with the same string is marked as processed with a
            // StartupDiscarded acknowledgement. Start calls this before starting the message
            // processor, so those requests are not executed right after startup.
            foreach (MessageDefinition md in restartMessages)
                MessagesTable.SetAllSimilarMessageAsProcessedAndAcknoledgment(0, md.MessageStringDef, Message.Acknowledgement.StartupDiscarded);
        }

        public static MessageDefinition GetDefintion(string mnmessage)
        {
            if (_internalMessages == null)
                LoadDefinitions();

            // Returns null when no definition matches, including for a null or unknown string.
            return _internalMessages.FirstOrDefault(msg => (msg.MessageStringDef == mnmessage));
        }

        private static void LoadDefinitions()
        {
            _internalMessages = new List<MessageDefinition>();

            // Any property not set in an initializer keeps the default that MessageDefinition
            // gives it.
            _internalMessages.Add(new MessageDefinition(HRPORTALINFO_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = false,
                                        Executor =
                                            () =>
                                                {
                                                    StatusValues status;
                                                    status = HRPortal.PortalInfo.DownloadPortalInfo();
                                                    // StatusValues is compared by order, so any value
                                                    // above OK is a failure. Here a failed portal info
                                                    // download skips the application info download, and
                                                    // its status is returned.
                                                    if (status > StatusValues.OK)
                                                        return status;
                                                    status = HRPortal.PortalInfo.DownloadApplicationInfo();
                                                    return status;
                                                }
                                    });

            // Unlike the portal info message, this one also sets NeedHRPortalClientStandalone to
            // true.
            _internalMessages.Add(new MessageDefinition(SUBJECTS_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = true,
                                        Executor =
                                            () =>
                                            {
                                                StatusValues status;
                                                // Subjects are downloaded before badges. If the
                                                // subject download fails, the badge download does
                                                // not run.
                                                status = HRPortal.DataTableDownloader.DownloadSubjects();
                                                if (status > StatusValues.OK)
                                                    return status;
                                                status = HRPortal.DataTableDownloader.DownloadBadges();
                                                return status;
                                            }
                                    });

            _internalMessages.Add(new MessageDefinition(WHITELIST_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = true,
                                        Executor = () => HRPortal.DataTableDownloader.DownloadWhiteListedBadges()
                                    });

            _internalMessages.Add(new MessageDefinition(ALARMS_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = true,
                                        Executor = () => HRPortal.DataTableDownloader.DownloadAlarms()
                                    });

            _internalMessages.Add(new MessageDefinition(REASONS_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = true,
                                        Executor = () => HRPortal.DataTableDownloader.DownloadReasons()
                                    });

            _internalMessages.Add(new MessageDefinition(HOLIDAYS_CHANGED)
                                    {
                                        NeedOnline = true,
                                        NeedHRPortalClient = true,
                                        NeedHRPortalClientStandalone = true,
                                        Executor = () => HRPortal.DataTableDownloader.DownloadHolidays()
                                    });

            _internalMessages.Add(new MessageDefinition(RESTART_APPLICATION)
                                    {
                                        NeedHRPortalClient = false,
                                        DiscardOnStartup = true,
                                        Executor =
                                            () =>
                                                {
                                                    // A reboot that reports failure yields retryNeeded
                                                    // rather than an error status.
                                                    if (!ZTUtilities.Utility.WinCE.RebootApplication())
                                                        return StatusValues.retryNeeded;
                                                    return StatusValues.OK;
                                                }
                                    });

            _internalMessages.Add(new MessageDefinition(RESTART_WINCE)
            {
                NeedHRPortalClient = false,
                DiscardOnStartup = true,
                Executor =
                    () =>
                    {
                        if (!ZTUtilities.Utility.WinCE.RebootTerminal())
                            return StatusValues.retryNeeded;
                        return StatusValues.OK;
                    }
            });

            _internalMessages.Add(new MessageDefinition(POWER_OFF)
            {
                NeedHRPortalClient = false,
                DiscardOnStartup = true,
                Executor =
                    () =>
                    {
                        if (!ZTUtilities.Utility.WinCE.PowerOffTerminal())
                            return StatusValues.retryNeeded;
                        return StatusValues.OK;
                    }
            });

            _internalMessages.Add(new MessageDefinition(CLEAN_TABLES)
            {
                NeedHRPortalClient = false,
                Executor =
                    () =>
                    {
                        // The message queue is cleaned first. If that fails, the GTL transaction
                        // notification and the transaction table cleanup are skipped.
                        StatusValues status = MessagesTable.CleanMessagesQueue();
                        if (status > StatusValues.OK)
                            return status;

                        // This call's result is not checked. The status returned is the one from
                        // the transaction table cleanup.
                        MessagesEventNotifiers.OnCleanGTLTransactions();
                        status = ZTTransactionsManager.CleanTransactionTable();
                        return status;
                    }
            });

            _internalMessages.Add(new MessageDefinition(NOTIFY_CHANGED)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = true,
                Executor = () => MessagesEventNotifiers.DownloadNotify()
            });

            // The GTL messages also require the GTL web app. Each passes a table or entity name to
            // the GTL download notifier.
            _internalMessages.Add(new MessageDefinition(GTL_GET_CONFIGURATIONS)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                RequiredWebApps = new List<WebApp>{ WebApp.GTL },
                Executor = () => MessagesEventNotifiers.OnGTLDownloadNotify("CONFIGURATIONS")
            });

            _internalMessages.Add(new MessageDefinition(GTL_GET_EMPLOYEES)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                RequiredWebApps = new List<WebApp> { WebApp.GTL },
                Executor = () => MessagesEventNotifiers.OnGTLDownloadNotify("EMPLOYEES")
            });

            _internalMessages.Add(new MessageDefinition(GTL_GET_ENTITIES)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                RequiredWebApps = new List<WebApp> { WebApp.GTL },
                Executor = () =>
                                {
                                    // first download 'attribution', then 'relations' because relations records refers to froms inserted in the attributions step
                                    StatusValues status;
                                    status = MessagesEventNotifiers.OnGTLDownloadNotify("ENTITY_ATTRIBUTIONS");
                                    if (status > StatusValues.OK)
                                        return status;
                                    // Runs only when the attributions download returned OK or
                                    // lower.
                                    status = MessagesEventNotifiers.OnGTLDownloadNotify("ENTITY_RELATIONS");
                                    return status;
                                }
            });

            _internalMessages.Add(new MessageDefinition(CLEAN_TEMP)
            {
                NeedOnline = false,
                NeedHRPortalClient = false,
                NeedHRPortalClientStandalone = false,
                Executor =
                    () =>
                    {
                        // The outer catch turns a failure to list the temp directory into
                        // retryNeeded.
                        try
                        {
                            // delete all files obsolete
                            string[] files = System.IO.Directory.GetFiles(CommonUtilities.ConstantValues.Cvd.DIR_APP_TEMP);
                            foreach (string file in files)
                            {
                                // Per-file errors are ignored, so one undeletable file does not
                                // stop the others and the message still returns OK.
                                try
                                {
                                    DateTime creationTime = System.IO.File.GetCreationTime(file);
                                    // The persistence value is in minutes and is read again for
                                    // each file. Example: with 60, a file created at 10:00 is
                                    // deleted at 11:00:01. At exactly 11:00 CompareTo returns 0,
                                    // so the file is kept.
                                    if (DateTime.Now.CompareTo(creationTime.AddMinutes(Configuration.GetValueAsInt(SectionDef.Core, ParamDef.TempFilePersistence))) > 0)
                                        System.IO.File.Delete(file);
                                }
                                catch { }
                            }
                            return StatusValues.OK;
                        }
                        catch
                        {
                            return StatusValues.retryNeeded;
                        }
                    }
            });

            // Registration works without NeedOnline but still needs the HR portal client.
            _internalMessages.Add(new MessageDefinition(REGISTER_TERMINAL)
            {
                NeedOnline = false,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                Executor = () => HRPortal.Registration.TryTerminalRegistration()
            });

            // HM3 messages require both the HM3 and RootPortal web apps.
            _internalMessages.Add(new MessageDefinition(HM3_GET_CONFIGURATIONS)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                RequiredWebApps = new List<WebApp> { WebApp.HM3, WebApp.RootPortal },
                Executor = () => MessagesEventNotifiers.OnHM3DownloadNotify(NOTIFY__HM3_GET_CONFIGURATIONS)
            });

            _internalMessages.Add(new MessageDefinition(HM3_DELIVERY_DOWNLOAD)
            {
                NeedOnline = true,
                NeedHRPortalClient = true,
                NeedHRPortalClientStandalone = false,
                RequiredWebApps = new List<WebApp> { WebApp.HM3, WebApp.RootPortal },
                Executor = () => MessagesEventNotifiers.OnHM3DownloadNotify(NOTIFY__HM3_DELIVERY_DOWNLOAD)
            });
        }
    }
}
