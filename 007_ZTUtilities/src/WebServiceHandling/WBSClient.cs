using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BravoNor;
using ZTUtilities.Logging;
using CommonUtilities.Localization;
using CommonUtilities.ExtensionMethods;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using ZTUtilities.Utility;

namespace ZTUtilities.WebServiceHandling
{
	/// <summary>
	/// Wraps one generated SOAP proxy type, found by reflection from the service name, and runs its
	/// Begin/End pair. Instances are not thread safe: the parameter lists and the proxy are reused
	/// on every call.
	/// </summary>
	class WBSClient
	{
		// Relative path in order to address the web endpoint 
		private const string RELATIVE_SERVLET_URL = "servlet";

		// Constant class suffix relative to service name
		private const string CLASS_SUFFIX = "WSService";

		// Constant method suffix relative to service name
		private const string METHOD_SUFFIX = "_Run";

		// Assembly name
		private const string ASSEMBLY_NAME = "ZTWebServiceClient";

		// Relative path
		private string _serviceRelativePath = string.Empty;

		// Service class
		private string _class = string.Empty;

		// Begin method
		private string _beginMethod = string.Empty;

		// End method
		private string _endMethod = string.Empty;

		// WBS client assembly
		private Assembly _assembly = null;

		// WBS service type
		private Type _wbsType = null;

		// Constructor for the WS type
		private ConstructorInfo _soapClientCtor;

		// Web endpoint
		private string _webAppAbsolutePath = string.Empty;

		// Connection timeout of the web service
		protected int _timeout = 1000;

		// SoapClient instance
		private SoapHttpClientProtocol _soapHttpClientProtocol;

		// Complete list of webservice parameters
		private List<object> _wbsParameters;

		// WebService async begin method
		protected MethodInfo _wbsBeginMethod;

		// WebService async end method
		protected MethodInfo _wbsEndMethod;

		// WebService invoke params for logging
		protected List<object> _logWbsParams;

		// Webservice proxy (if any)
		private WebProxy _proxy;

		// Log all WBS errors as warnings
		protected static bool logErrorAsWarning = false;

		// Skip webservice targeting online check
		protected bool _skipOnlineRequirement = false;

		// WBS url
		protected string _wbsUrl;


		/// <summary>
		/// Parses a response whose first line is "status|message" followed by payload lines. For
		/// example "true|done\nA\nB" gives true, message "done" and payload ["A","B"]. A status
		/// that is not a boolean gives false with a fixed message.
		/// </summary>
		protected static bool ParseTotemStyleResponseMessage(string response, out string message, out List<string> payload)
		{

			payload = response.Split('\n').ToList();

			string statusString = payload[0].FirstSubstringTo('|').Trim();
			// The message exists only when something follows the status and its separator. For
			// "true|" the length is 5, which is not more than 4 + 1, so the message stays empty.
			if (payload[0].Length > statusString.Length + 1)
			{
				message = payload[0].Substring(statusString.Length + 1);
			}
			else
			{
				message = string.Empty;
			}

			// The header is dropped, so the payload holds only the data lines, possibly none.
			payload.RemoveAt(0);

			bool status;
			try
			{
				status = bool.Parse(statusString);
			}
			catch (Exception)
			{
				status = false;
				message = "invalid response from server";
			}

			return status;
		}

		// Class ctor
		public WBSClient(string webAppAbsolutePath, string serviceName, string wbsNamespace)
		{

			// Create proxy
			_webAppAbsolutePath = webAppAbsolutePath;
			_proxy = WebProxyManager.GetProxy();

			// Set service description class NAME
			_serviceRelativePath = serviceName;
			// With namespace "N" and service "Foo" the type looked up is "N.FooWSService", and the
			// methods are "BeginFoo_Run" and "EndFoo_Run".
			_class = wbsNamespace + "." + serviceName + CLASS_SUFFIX;

			// Set BEGIN method
			_beginMethod = "Begin" + serviceName + METHOD_SUFFIX;

			// Set END method
			_endMethod = "End" + serviceName + METHOD_SUFFIX;

			// Set timeout
			_timeout = Configuration.GetValueAsInt(SectionDef.System, ParamDef.SoapHttpTimeout);

			_logWbsParams = new List<object>();

			// Set full WebService complete URI
			_wbsUrl = ParseUri.CombinePath(_webAppAbsolutePath, RELATIVE_SERVLET_URL, _serviceRelativePath).TrimEnd('/');

			// Allocate WebService parameters list
			_wbsParameters = new List<object>();

			// Load WBS Client assembly
			_assembly = Assembly.Load(ASSEMBLY_NAME);

			// Retrieve WBS service type
			_wbsType = _assembly.GetType(_class, true);

			// Retrieve constructor method
			_soapClientCtor = _wbsType.GetConstructor(new Type[0]);

			// Create instance
			_soapHttpClientProtocol = (SoapHttpClientProtocol)_soapClientCtor.Invoke(new object[] { });

			// Retrieve wbs begin method
			_wbsBeginMethod = _wbsType.GetMethod(_beginMethod);

			// Retrieve wbs end method
			_wbsEndMethod = _wbsType.GetMethod(_endMethod);


			// SET wbs settings

			// Set target webservice URL
			_soapHttpClientProtocol.Url = _wbsUrl;

			// Set proxy
			_soapHttpClientProtocol.Proxy = _proxy;
		}


		/// <summary>
		/// Sends username, password and environment ahead of the service-specific arguments. When
		/// not online it returns KO_OFFLINE with no network call, unless _skipOnlineRequirement is
		/// set.
		/// </summary>
		protected virtual ZTWBSResponse<string> RunWbs(SPContext spContext, params object[] wbsSpecificParameters)
		{

			if (!_skipOnlineRequirement && GarriRexConnectionStatus.Status != ConnectionStatus.Online)
			{
				// log
				LogWriter.WriteLogEntry("Starting WebService call " + _wbsUrl + " -> keepalive is offline", LogLevel.Debug);

				return new ZTWBSResponse<string>(
						StatusValues.KO_OFFLINE,
						0,
						Localize.GetStringLocalized("GLOBAL", "GarriRexOffline", "Cannot perform webservice calls now (offline)"),
						string.Empty);
			}

			// Backup params for log
			_logWbsParams.Clear();
			_logWbsParams.Add(spContext.Username);
			// The password is logged as "*", so this list must stay in the same positions as
			// _wbsParameters.
			_logWbsParams.Add("*");
			_logWbsParams.Add(spContext.Environment);
			_logWbsParams.AddRange(wbsSpecificParameters);

			// WebService main invoke
			try
			{
				// Set timeout
				_soapHttpClientProtocol.Timeout = _timeout;

				// Build parameters and append to current SoapClient object
				_wbsParameters.Clear();

				// Append item for **always supplied** parameters
				_wbsParameters.Add(spContext.Username);
				_wbsParameters.Add(spContext.Password);
				_wbsParameters.Add(spContext.Environment);

				// Append remaining parameters
				_wbsParameters.AddRange(wbsSpecificParameters);

				// Append callback parameters to the Begin<..> in order to enable asyncronous call
				_wbsParameters.Add(null);
				// These two nulls fill the AsyncCallback and state arguments that every generated
				// Begin method takes last.
				_wbsParameters.Add(null);

				// log
				LogWriter.WriteLogEntry("Starting WebService call " + _wbsUrl, LogLevel.Debug);

				// Invoke asynchronous Begin<..>, invoke asynchronous method and save the IAsyncResult instance
				var asyncResult = _wbsBeginMethod.Invoke(_soapHttpClientProtocol, _wbsParameters.ToArray());

				// Check completition for asynchronous result object
				while (!((IAsyncResult)asyncResult).IsCompleted)
				{
					// Suspend until the callback is called
					Application.DoEvents();
				}

				// Retrieve response
				object response = _wbsEndMethod.Invoke(_soapHttpClientProtocol, new object[] { asyncResult });

				// Reset logErrorAsWarning
				logErrorAsWarning = false;

				// The OK result carries the End method's return value as a string; a null return
				// throws here and is reported as an exception.
				return new ZTWBSResponse<string>(StatusValues.OK, 0, string.Empty, response.ToString());
			}
			catch (TargetInvocationException tie)
			{
				// Exception
				return ExceptionResponse(tie.InnerException);
			}
			catch (Exception ex)
			{
				// Exception
				return ExceptionResponse(ex);
			}
		}


		/// <summary>
		/// Logs at WARN instead of ERROR while logErrorAsWarning is set. It always returns
		/// EX_PROTOCOL, and the code is the HTTP status when one is known.
		/// </summary>
		private ZTWBSResponse<string> ExceptionResponse(Exception ex)
		{
			ZTWebServiceException wsEx = new ZTWebServiceException(ex);
			LogWriter.WriteLogEntryServletExcpetion(logErrorAsWarning ? LogLevel.Warning : LogLevel.Error, wsEx, _wbsUrl, _wbsBeginMethod.GetParameters(), _logWbsParams.ToArray());
			return new ZTWBSResponse<string>(StatusValues.EX_PROTOCOL, wsEx.Code, wsEx.Message);
		}
	}

}
