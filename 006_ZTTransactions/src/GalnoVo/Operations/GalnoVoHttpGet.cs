using CommonUtilities.BSP;
using System;
using ZTUtilities;
using ZTUtilities.Logging;
using BravoNor;
using ZTUtilities.Utility;

namespace ZTTransactions.GalnoVo.Operations
{	
	/// <summary>
	/// Command executor base class.
	/// </summary>
	internal abstract class GalnoVoHttpGet
	{
        /// <summary>
        /// Set only after a successful request, so it reflects the last request that succeeded.
        /// </summary>
        private bool _isStatusChanged;
        
		/// <summary>Current operation couter timeout.</summary>
		protected int timeout = 10000;
		/// <summary>Last valid galnovo mode.</summary>
        protected static GalnoVoMode currentMode = GalnoVoMode.Offline;
        /// <summary>
        /// Static, so the mode, status and warning flag are shared by every operation that talks to
        /// the gateway.
        /// </summary>
        protected static Status currentStatus = Status.Unknown;
        protected static bool logErrorAsWarning = false;
		/// <summary>Http query string of the current command.</summary>
		private string _command = string.Empty;
		/// <summary>Response of the last http request.</summary>
		private string _httpResponse = string.Empty;
        protected string Command 
        {
            get { return _command; }
            set { _command = value; }
        }
		protected string Url { get { return ParseUri.GetGalnoVoUri(_command); } }
		protected string HttpResponse { get { return _httpResponse; } }

        /// <summary>
        /// A value indicating if the last request produced a change
        /// in GalnoVo current status.
        /// </summary>
        protected bool IsStatusChanged { get { return _isStatusChanged; } }
		
		/// <summary>
		/// Peforms an HttpRequest to a built url.
		/// </summary>
		/// <returns>True if the request result was satisfactory</returns>
		protected bool DoHttpGetRequest()
		{
            try
            {
                // Only the part before "?" is logged, so the query data does not go into the
                // trace.
                LogWriter.WriteLogEntry("Starting http get request " + Url.Split('?')[0], LogLevel.Debug);

                // Verify if command contains unsupported tags
                if (Command.Contains("$")) throw new FormatException("Unknown tag");

                HttpRequest request = new HttpRequest(Url);
                bool ok = request.MakeRequest();
                if (ok)
                {
                    // True only on the first success after a status other than Responding.
                    this._isStatusChanged = !(currentStatus == Status.Responding);
                    currentStatus = Status.Responding;
                    logErrorAsWarning = false;
                    LogWriter.WriteLogEntryGalnoVoRequest(LogLevel.Info, Url, "OK", request.Response);
                }
                else
                    LogWriter.WriteLogEntryGalnoVoRequest(logErrorAsWarning ? LogLevel.Warning : LogLevel.Error, Url, request.Response, request.Response);
                
                _httpResponse = request.Response;

                return ok;
            }
            catch (Exception ex)
            {
                LogWriter.WriteLogEntryUnexpectedException(ex, "Error in http get request");
                return false;
            }
		}
	}
}
