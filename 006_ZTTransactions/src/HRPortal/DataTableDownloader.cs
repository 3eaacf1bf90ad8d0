/*
 * Fetches reference tables from the HRPortal web service (subjects, badges, white-listed badges,
 * alarms, reasons and holidays) and hands each list to ZTTransactionsManager.OnAsyncDataReceived.
 * Every method follows the same steps: it builds a WBSGetTable for the row type, calls RunGetTable
 * with the table name and a parameter, and stops on an error status. It then places the list in
 * one slot of AsyncDataReceivedEventArgs and leaves the other five list slots null. A false return
 * from the receiver maps to HandlingError, and an exception maps to UncoveredError, or to
 * ProcessingError for holidays.
 */
using System;
using System.Collections.Generic;
using BravoNor;
using ZTTransactions.Classes;
using ZTTransactions.HRPortal.WBSHandlingWrapper;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.HRPortal {
    /// <summary>
    /// Class that downloads base data tables from HRPortal such as reasons, alarms, badges, etc...
    /// </summary>
    class DataTableDownloader {

        #region capInt download methods

        public static StatusValues DownloadSubjects() {
            WBSGetTable<Subject> DAO = new WBSGetTable<Subject>();
            // An empty parameter asks for the table with no qualifier; only reasons and holidays
            // send a non-empty one.
            ZTWBSResponse<List<Subject>> response = DAO.RunGetTable("allsubjects", string.Empty);
            // Any status whose enum value is above OK goes straight back to the caller, and the
            // receiver is never called.
            if (response.Status > StatusValues.OK)
                return response.Status;

            try {
                // Subjects travel in the third list slot; the two trailing flags are the same in
                // every method here.
                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(null, null, response.DataContent, null, null, null, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.UncoveredError;
            }
        }
        #endregion


        #region capInt download methods

        public static StatusValues DownloadBadges() {
            WBSGetTable<Badge> DAO = new WBSGetTable<Badge>();
            ZTWBSResponse<List<Badge>> response = DAO.RunGetTable("allbadges", string.Empty);
            if (response.Status > StatusValues.OK)
                return response.Status;

            try {
                // Badges use the fourth list slot.
                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(null, null, null, response.DataContent, null, null, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.UncoveredError;
            }
        }
        #endregion


        #region capInt download methods

        public static StatusValues DownloadWhiteListedBadges() {
            WBSGetTable<WhiteListedBadge> DAO = new WBSGetTable<WhiteListedBadge>();
            ZTWBSResponse<List<WhiteListedBadge>> response = DAO.RunGetTable("whitelistedbadges", string.Empty);
            if (response.Status > StatusValues.OK)
                return response.Status;

            try {
                // White-listed badges use the sixth and last list slot.
                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(null, null, null, null, null, response.DataContent, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.UncoveredError;
            }
        }
        #endregion


        #region capInt download methods

        /// <summary>
        /// Downloads alarms from HRPortal server. Returning a possible error code.
        /// </summary>
        /// <returns></returns>
        public static StatusValues DownloadAlarms() {
            WBSGetTable<Alarm> DAO = new WBSGetTable<Alarm>();
            ZTWBSResponse<List<Alarm>> response = DAO.RunGetTable("alarms", string.Empty);
            if (response.Status > StatusValues.OK)
                return response.Status;

            try {
                // Alarms use the second list slot.
                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(null, response.DataContent, null, null, null, null, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.UncoveredError;
            }
        }
        #endregion


        #region capInt download methods

        /// <summary>
        /// Downloads reasons from HRPortal server. Returning a possible error code.
        /// </summary>
        /// <returns></returns>
        public static StatusValues DownloadReasons() {
            WBSGetTable<Reason> DAO = new WBSGetTable<Reason>();
            // Unlike the other tables, reasons are requested with the HRPortal Version value from
            // Configuration as the parameter.
            ZTWBSResponse<List<Reason>> response = DAO.RunGetTable("reasons", Configuration.GetValue(SectionDef.HRPortal, ParamDef.Version));
            if (response.Status > StatusValues.OK)
                return response.Status;

            try {
                // Reasons use the first list slot.
                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(response.DataContent, null, null, null, null, null, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.UncoveredError;
            }
        }
        #endregion


        #region Holidays Download

        /// <summary>
        /// Downloads holidays from HRPortal server. Returning a possible error code.
        /// </summary>
        /// <returns></returns>
        public static StatusValues DownloadHolidays() {
            WBSGetTable<Holiday> DAO = new WBSGetTable<Holiday>();
            // The call without a year returns the fixed holidays, and any error on it aborts. Both
            // year lists below fall back to these fixed holidays, so the method cannot go on
            // without them.
            ZTWBSResponse<List<Holiday>> responseFixedHolidays = DAO.RunGetTable("holidays", string.Empty);
            if (responseFixedHolidays.Status > StatusValues.OK)
                return responseFixedHolidays.Status;

            // The year-specific calls tolerate statuses up to ClientWarning. Only a status above
            // ClientWarning aborts; a milder one makes that year fall back to the fixed holidays.
            ZTWBSResponse<List<Holiday>> responseCurrentYear = DAO.RunGetTable("holidays", DateTime.Today.Year.ToString());
            // if it is internal error (no connection or unavailable
            if (responseCurrentYear.Status > StatusValues.ClientWarning)
                return responseCurrentYear.Status;

            ZTWBSResponse<List<Holiday>> responseNextYear = DAO.RunGetTable("holidays", DateTime.Today.AddYears(1).Year.ToString());
            // if it is internal error (no connection or unavailable
            if (responseNextYear.Status > StatusValues.ClientWarning)
                return responseNextYear.Status;

            try {
                // Prepare Holidays in order to be able to use them with SQL Between on ZTTransactionsManager.
                // Fixed holidays are not the issue because they are obtained in the current year
                List<Holiday> listCurrentYear = new List<Holiday>();
                List<Holiday> listNextYear = new List<Holiday>();

                // Example: if today is in year Y and the call for Y returns ClientWarning, each
                // fixed holiday is rebuilt with new Holiday(holiday, Y). An OK response is used
                // exactly as returned.
                if (responseCurrentYear.Status == StatusValues.OK)
                    listCurrentYear = responseCurrentYear.DataContent;
                else {
                    foreach (var holiday in responseFixedHolidays.DataContent)
                        listCurrentYear.Add(new Holiday(holiday, DateTime.Today.Year));
                }

                if (responseNextYear.Status == StatusValues.OK)
                    listNextYear = responseNextYear.DataContent;
                else {
                    foreach (var holiday in responseFixedHolidays.DataContent)
                        listNextYear.Add(new Holiday(holiday, DateTime.Today.AddYears(1).Year));
                }

                // The merged list holds the current year's entries followed by the next year's,
                // and it is sent in the fifth list slot.
                List<Holiday> listHolidays = new List<Holiday>();
                listHolidays.AddRange(listCurrentYear);
                listHolidays.AddRange(listNextYear);

                AsyncDataReceivedEventArgs args = new AsyncDataReceivedEventArgs(null, null, null, null, listHolidays, null, false, true);
                bool executedOk = ZTTransactionsManager.OnAsyncDataReceived(args);
                if (!executedOk)
                    return StatusValues.HandlingError;

                return StatusValues.OK;
            } catch (Exception) {
                return StatusValues.ProcessingError;
            }
        }
        #endregion
    }
}
