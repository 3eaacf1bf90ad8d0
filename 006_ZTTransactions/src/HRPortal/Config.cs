/*
 * Handles two HR portal web-service exchanges: registering this terminal, and downloading portal
 * and application settings into the local configuration. Every status test compares StatusValues
 * by numeric order, so OK must be the lowest value and ErrorEmptyResponseData must sit between OK
 * and the harsher errors. When either download changes stored values, a "restartapplication"
 * message is queued.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CommonUtilities;
using CommonUtilities.BSP;
using CommonUtilities.ExtensionMethods;
using CommonUtilities.OS;
using BravoNor;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.Classes;
using ZTTransactions.Messages;
using ZTUtilities;
using ZTUtilities.Logging;
using ZTUtilities.ThreadManager;
using ZTUtilities.Utility;
using ZTUtilities.WebServiceHandling;
using ZTUtilities.VersioningControl;
using ZTTransactions.HRPortal.WBSHandlingWrapper;

namespace ZTTransactions.HRPortal
{
	/// <summary>
	/// Registration of this terminal on the HR portal.
	/// </summary>
	internal class Registration
	{
		/// <summary>
		/// Returns 0 for OK, 1 for an error up to ErrorEmptyResponseData, and 2 for anything worse.
		/// Only case 2 gives the formatted error message; the others give the plain response
		/// message.
		/// </summary>
		public static int TryTerminalRegistration(out string message)
		{
            ZTWBSResponse<object> wBSResponse = Registration.TerminalRegistration();
            if (wBSResponse.Status > StatusValues.ErrorEmptyResponseData)
            {
                message = wBSResponse.FormattedErrorMessage;
            }
            else
                message = wBSResponse.Message;            

            return wBSResponse.Status > StatusValues.ErrorEmptyResponseData ? 2 : 
                (wBSResponse.Status > StatusValues.OK ? 1 : 0);
		}

        public static StatusValues TryTerminalRegistration()
        {
            return Registration.TerminalRegistration().Status;
        }

        private static ZTWBSResponse<object> TerminalRegistration()
        {
            WBSRegisterTerminal wbsRegisterTerminal = new WBSRegisterTerminal();
            string wbsData = "GarriRex";
            string loginType = "2";
            // Sends fixed values for the terminal data and login type.
            return wbsRegisterTerminal.RunRegisterTerminal(wbsData, loginType);
        }
	}

    internal class PortalInfo
    {
        /// <summary>
        /// Returns the service status without touching the configuration unless it is OK.
        /// Exceptions while applying the data are logged and reported as ErrorInvalidResponseData.
        /// </summary>
        public static StatusValues DownloadPortalInfo()
        {
            WBSGetPortalInfo wBSGetPortalInfo = new WBSGetPortalInfo();
            ZTWBSResponse<HRPortalInfo> hrPortalInfo = wBSGetPortalInfo.RunGetPortalInfo();
            if (hrPortalInfo.Status > StatusValues.OK)
            {
                return hrPortalInfo.Status;
            }
            try
            {
                HRPortalInfo portalInfo = hrPortalInfo.DataContent;
                bool updated = false;
                // Each line keeps updated true once any setter has returned true; a false result
                // never resets it.
                updated = Configuration.SetParameterValue(SectionDef.HRMASTERDB, ParamDef.QTCHRBADGE, portalInfo.QtaChrBadge, Configuration.EditSources.System) ? true : updated;
                updated = Configuration.SetParameterValue(SectionDef.HRMASTERDB, ParamDef.QTACHRSYST, portalInfo.QtaChrSystem, Configuration.EditSources.System) ? true : updated;
                updated = Configuration.SetParameterValue(SectionDef.HRMASTERDB, ParamDef.IDSTATION, portalInfo.IdStation, Configuration.EditSources.System) ? true : updated;
                updated = Configuration.SetParameterValue(SectionDef.Home, ParamDef.ThemeColor, portalInfo.ColorDevice, Configuration.EditSources.System) ? true : updated;
                updated = Configuration.SetParameterValue(SectionDef.Home, ParamDef.HeaderText, portalInfo.CompanyName, Configuration.EditSources.System) ? true : updated;
                if (portalInfo.UrlLogoPublic != string.Empty)
                {
                    // The local file name is taken from the logo URL with LastSubstringFrom("/"),
                    // inside the application logo folder.
                    string AppLogoPathFile = Path.Combine(CommonUtilities.ConstantValues.Cvd.DIR_APP_LOGO, portalInfo.UrlLogoPublic.LastSubstringFrom("/"));
                    // An existing file is overwritten only if TestWritabilty allows it for the
                    // logo setting.
                    if (!File.Exists(AppLogoPathFile) || Configuration.TestWritabilty(SectionDef.Home, ParamDef.LogoFullName, AppLogoPathFile))
                    {
                        string AppLogoUri = ParseUri.GetHRPortalUri(portalInfo.UrlLogoPublic);
                        // The logo path setting changes only after a successful download.
                        if (FileDownloader.DownloadFile(AppLogoUri, AppLogoPathFile))
                            updated = Configuration.SetParameterValue(SectionDef.Home, ParamDef.LogoFullName, AppLogoPathFile, Configuration.EditSources.System) ? true : updated;
                    }
                }

                // A restart is queued only if at least one value changed.
                if (updated)
                    MessagesTable.EnqueueMessage(Message.AutoPosted("restartapplication"));

                return StatusValues.OK;
            }
            catch (Exception e)
            {
                LogWriter.WriteLogEntryUnexpectedException(e);
                return StatusValues.ErrorInvalidResponseData;
            }
        }

        public static StatusValues DownloadApplicationInfo()
        {
            WBSFederatedApplicationInfo wBSFederatedApplicationInfo = new WBSFederatedApplicationInfo();
            ZTWBSResponse<List<ApplicationInfo>> applicationInfo = wBSFederatedApplicationInfo.RunGetFederatedApplicationInfo();
            if (applicationInfo.Status > StatusValues.OK)
            {
                return applicationInfo.Status;
            }
            try
            {
                // Application versions are rewritten, and a restart queued, only when the
                // downloaded list differs from the stored dictionary.
                if (!ApplicationInfoDictionary.IsDictionaryEquals(applicationInfo.DataContent))
                {
                    ApplicationInfoDictionary.InsertApplicationVersion(applicationInfo.DataContent, true);
                    MessagesTable.EnqueueMessage(Message.AutoPosted("restartapplication"));
                }
                return StatusValues.OK;
            }
            catch (Exception e)
            {
                LogWriter.WriteLogEntryUnexpectedException(e);
                return StatusValues.ErrorInvalidResponseData;
            }
        }
    }
}
