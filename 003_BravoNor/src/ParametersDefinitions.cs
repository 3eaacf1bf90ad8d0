/*
 * Registers the full set of configuration parameters, one section and key pair per call, grouped
 * by section. Each new Parameter fetches its static definition from
 * StaticParameterValuesCollection in its constructor and throws when the pair has none. The static
 * values therefore have to be registered before AddParameters runs, and one missing pair stops
 * every call after it. Each parameter reaches Configuration.AddNewParameter holding its default
 * value with ZTApps as its edit source. Many key names recur across sections, and the Section.Key
 * identity keeps them apart.
 */
namespace BravoNor
{
    internal class ParametersDefinitions
    {
        /// <summary>
        /// Registers every known parameter in the configuration
        /// </summary>
        public static void AddParameters()
        {
            // These are the Logging keys. Each parameter's OrderBy comes from its static record,
            // not from the position of its call in this list, so reordering these lines does not
            // change OrderBy.
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.Level));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.FileName));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.MaxFileSize));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.MaxFiles));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.Format));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.AutoFlushMaxSize));
            Configuration.AddNewParameter(new Parameter(SectionDef.Logging, ParamDef.AutoFlushMaxTime));

            // These are the nine System keys. If one of them lacks a static record, the exception
            // text names it in Section.Key form, for example "Missing static data for
            // System.ProxyPort", and the SPCONTEXT and later groups are never registered.
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.SoapHttpTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.BypassCertificateCheck));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.UseProxy));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.ProxyAddress));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.ProxyPort));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.ProxyUser));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.ProxyPassword));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.ProxyByPassOnLocal));
            Configuration.AddNewParameter(new Parameter(SectionDef.System, ParamDef.MaxDownloadFileSize));

            // SPCONTEXT has three keys. Their descriptions are looked up under composite keys such
            // as SPCONTEXT.UserName in the Configuration localization section, so the localization
            // entries must match these enum names exactly.
            Configuration.AddNewParameter(new Parameter(SectionDef.SPCONTEXT, ParamDef.UserName));
            Configuration.AddNewParameter(new Parameter(SectionDef.SPCONTEXT, ParamDef.Password));
            Configuration.AddNewParameter(new Parameter(SectionDef.SPCONTEXT, ParamDef.Company));

            // The HRMASTERDB keys are upper-case enum names, and ToString returns them as written,
            // for example HRMASTERDB.IDSTATION.
            Configuration.AddNewParameter(new Parameter(SectionDef.HRMASTERDB, ParamDef.IDSTATION));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRMASTERDB, ParamDef.QTCHRBADGE));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRMASTERDB, ParamDef.QTACHRSYST));

            // These are the five TransactionsManager keys. Each pair is independent and needs its
            // own static record, even where names such as PushMessagesPersistence and
            // TransactionsPersistence look alike.
            Configuration.AddNewParameter(new Parameter(SectionDef.TransactionsManager, ParamDef.TerminalName));
            Configuration.AddNewParameter(new Parameter(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorMaxRetries));
            Configuration.AddNewParameter(new Parameter(SectionDef.TransactionsManager, ParamDef.PushMessagesPersistence));
            Configuration.AddNewParameter(new Parameter(SectionDef.TransactionsManager, ParamDef.TransactionsPersistence));

            // GalnoVo registers eleven keys. HRPortal below reuses the first six names,
            // ProtocolEnabled through TransactionFormat, so each of those six needs a static
            // record under both sections.
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.ProtocolEnabled));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.MasterUrl));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.KeepAliveBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.KeepAliveMaxCallsAttempts));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.KeepAliveCallsAttemptsBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.TransactionFormat));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.TransactionMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.KeepAliveMessage));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.BatchMessage));
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.OnLineMessage));
            // SharedKey is registered again under VELTALIX near the end. That is a separate pair
            // with its own static record, default and description key.
            Configuration.AddNewParameter(new Parameter(SectionDef.GalnoVo, ParamDef.SharedKey));

            // HRPortal reuses the GalnoVo key names; they stay distinct because the section is part
            // of the lookup.
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.ProtocolEnabled));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.MasterUrl));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.KeepAliveBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.KeepAliveMaxCallsAttempts));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.KeepAliveCallsAttemptsBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.TransactionFormat));
            // From here on, HRPortal registers keys that GalnoVo lacks. It also leaves out
            // TransactionMode, the three message keys and SharedKey, which exist only under
            // GalnoVo among these two sections.
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.StatusInfoFormat));
            // PushTransactionsMaxStamps also appears under GTL and HM3. The three pairs are
            // independent, so each can carry a different default, type and ValidationRegex.
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.PushTransactionsMaxStamps));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.PushTransactionsBlocksPeriod));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.DefaultApplication));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.CodeTrace));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.TransactionsThreadTimingIntervalSecIco));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.Version));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.WS_TerminalUnitMedida));
            // This key name contains a non-ASCII letter. It passes unchanged into ToString and
            // into the localization key HRPortal.WS_subcompañia, so the localization data must
            // hold that exact spelling.
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.WS_subcompañia));
            Configuration.AddNewParameter(new Parameter(SectionDef.HRPortal, ParamDef.WS_sujetos));

            // Core registers fifteen keys. For any whose static Type is Integer or Decimal,
            // Validate reads inclusive bounds from a [min,max] ValidationRegex; a rule of [0,100]
            // would accept 0 through 100 and reject 101.
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.Language));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.GenericWindowTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.WaitForExit));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.PINMaxRetries));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.ConfigurationWindowTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.WaitingWindowDelay));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.PdfViewerWindowTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.TempFilePersistence));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.VolumeLevel));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.BrightnessLevel));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.UserIdleBrightnessLevel));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.UserIdleTimeoutPowered));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.UserIdleTimeoutBattery));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.RunWizardOnStartup));
            Configuration.AddNewParameter(new Parameter(SectionDef.Core, ParamDef.ApplicationLauncherAutoPowerOffDelay));

            // Home registers four keys, and C_SL_GROUP_FG_COLOR is used as it stands in the
            // identifier Home.C_SL_GROUP_FG_COLOR.
            Configuration.AddNewParameter(new Parameter(SectionDef.Home, ParamDef.ThemeColor));
            Configuration.AddNewParameter(new Parameter(SectionDef.Home, ParamDef.HeaderText));
            Configuration.AddNewParameter(new Parameter(SectionDef.Home, ParamDef.LogoFullName));
            Configuration.AddNewParameter(new Parameter(SectionDef.Home, ParamDef.C_SL_GROUP_FG_COLOR));

            // Reader1 and Reader3 register the same nine keys in the same order. Each section
            // needs its own nine static records, and their description keys differ only by section
            // prefix, as in Reader1.Technology and Reader3.Technology.
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.Technology));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.Codify));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.Direction));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.PlantPosition));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.PlantLength));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.PlantValue));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.CodePosition));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.CodeLength));
            // BaudRate is registered under five sections in all: both reader sections and the
            // three serial port sections.
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader1, ParamDef.BaudRate));

            // Reader3 repeats the Reader1 set. Adding a key to one reader section does not add it
            // to the other.
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.Technology));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.Codify));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.Direction));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.PlantPosition));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.PlantLength));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.PlantValue));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.CodePosition));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.CodeLength));
            Configuration.AddNewParameter(new Parameter(SectionDef.Reader3, ParamDef.BaudRate));

            // Each of the three serial port sections registers the same five keys, giving fifteen
            // distinct pairs. SectionDesc looks up the section name alone, such as SerialPortCOM1.
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM1, ParamDef.BaudRate));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM1, ParamDef.Parity));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM1, ParamDef.DataBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM1, ParamDef.StopBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM1, ParamDef.Handshake));

            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM2, ParamDef.BaudRate));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM2, ParamDef.Parity));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM2, ParamDef.DataBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM2, ParamDef.StopBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM2, ParamDef.Handshake));

            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM3, ParamDef.BaudRate));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM3, ParamDef.Parity));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM3, ParamDef.DataBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM3, ParamDef.StopBits));
            Configuration.AddNewParameter(new Parameter(SectionDef.SerialPortCOM3, ParamDef.Handshake));

            // Devices registers six keys. Values are checked only against each pair's own static
            // rules, since Validate looks at no other parameter.
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.PdfPrintIpAddress));
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.SerialPrinterPort));
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.BarcodeReaderInstalled));
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.RemoteReaderSupport));
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.PdfPrintDriver));
            Configuration.AddNewParameter(new Parameter(SectionDef.Devices, ParamDef.PdfPrintTimeout));

            // GPRS has two keys, Connection and RetryDelay.
            Configuration.AddNewParameter(new Parameter(SectionDef.GPRS, ParamDef.Connection));
            Configuration.AddNewParameter(new Parameter(SectionDef.GPRS, ParamDef.RetryDelay));

            // The key Enabled also appears under TandA below. LiteEngine.Enabled and TandA.Enabled
            // are separate parameters with separate static records.
            Configuration.AddNewParameter(new Parameter(SectionDef.LiteEngine, ParamDef.Enabled));
            Configuration.AddNewParameter(new Parameter(SectionDef.LiteEngine, ParamDef.StartupDelay));
            Configuration.AddNewParameter(new Parameter(SectionDef.LiteEngine, ParamDef.MessageFreezeTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.LiteEngine, ParamDef.ValnotiaCardsSupport));

            // TandA registers ten keys, including the Enabled name shared with LiteEngine.
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.StampReviewTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.TemporaryStatusTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.EntryBeep));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.ExitBeep));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.ErrorBeep));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.RegistrationMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.BadgeFilter));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.Enabled));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.DirectionLabels));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA, ParamDef.SameBadgeReadTimeout));

            // TandA_Readers registers five keys. Its section name differs from TandA, so its pairs
            // never clash with those above.
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Readers, ParamDef.Registration));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Readers, ParamDef.ReasonRegistration));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Readers, ParamDef.RegistrationReview));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Readers, ParamDef.ServiceMenu));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Readers, ParamDef.ShowNotifications));

            // The two relay sections mirror each other with the same three keys: ActivationTime,
            // EntryReaders and ExitReaders.
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay1, ParamDef.ActivationTime));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay1, ParamDef.EntryReaders));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay1, ParamDef.ExitReaders));

            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay2, ParamDef.ActivationTime));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay2, ParamDef.EntryReaders));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Relay2, ParamDef.ExitReaders));

            // TemplateName also appears under HM3_Print. Each print section keeps its own value,
            // default and description key.
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Print, ParamDef.TemplateName));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Print, ParamDef.PrintReaders));
            Configuration.AddNewParameter(new Parameter(SectionDef.TandA_Print, ParamDef.PrintOnlyWithReason));

            // Menu has a single key.
            Configuration.AddNewParameter(new Parameter(SectionDef.Menu, ParamDef.MainService));

            // MinPinLength and MaxPinLength are separate parameters. Nothing here ties one to the
            // other, and each Validate call checks only that parameter's own range.
            Configuration.AddNewParameter(new Parameter(SectionDef.ERM, ParamDef.MinPinLength));
            Configuration.AddNewParameter(new Parameter(SectionDef.ERM, ParamDef.MaxPinLength));

            // GTL registers thirteen keys, including PushTransactionsMaxStamps, which is shared by
            // name with HRPortal and HM3.
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.Mode));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.FlagAbbinate));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.FlagQtaWorked));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.FlagQtaDiscarded));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.PushTransactionsMaxStamps));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.GTLTransactionReviewTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.GTLTransactionStartTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.ViewMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.MaxRows));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.SearchMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.GTLExitAfterCompletion));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.GTLStartFromTandA));
            Configuration.AddNewParameter(new Parameter(SectionDef.GTL, ParamDef.GTLTandAExitAsGenericEnd));

            // HM3 registers twenty-one keys. Some names carry unusual spellings, and the static
            // records and localization entries must use the enum names exactly as written, for
            // example HM3.AllowConsuptionListModification.
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.ServiceType));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.AllowConsuptionListModification));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.AllowReprintConsuption));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.OpenOnMissingMenu));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.AllowDeleteReservation));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.AllowMultipleQuantity));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.ShowPrices));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.IdFakeDish));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.CheckConsumeBeforeUniqueMenu));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.AccumulationMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.CompressedView));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.ShowMonthlyCost));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.CurrencyCaption));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.DeliveryItems));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.PushTransactionsMaxStamps));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.BypassMenuList));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.HM3ExitAfterReservation));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.CustomDeliveryMode));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.KeyboardSearch));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.HM3AfterReservationTimeout));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3, ParamDef.MealDishesListCustomOrder));

            // HM3_Print has three keys. TemplateName here is distinct from
            // TandA_Print.TemplateName.
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3_Print, ParamDef.PrintCopies));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3_Print, ParamDef.TemplateName));
            Configuration.AddNewParameter(new Parameter(SectionDef.HM3_Print, ParamDef.DeliveryTemplateName));

            // VELTALIX registers seven keys, several prefixed with the section name and two shared
            // by name with other sections.
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.VELTALIX_TermCode));
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.VELTALIX_ShopCode));
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.Url));
            // SharedKey is shared by name with GalnoVo but looked up under VELTALIX.
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.SharedKey));
            // TestUrl and TestSharedKey are pairs separate from Url and SharedKey, each with its
            // own static record.
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.TestUrl));
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.TestSharedKey));
            // This is the last registration. If it throws, every earlier call in this method has
            // already run.
            Configuration.AddNewParameter(new Parameter(SectionDef.VELTALIX, ParamDef.VELTALIX_TransactionCounter));
        }
    }
}
