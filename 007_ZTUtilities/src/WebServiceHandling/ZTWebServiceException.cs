/*
 * Wraps an exception from a web service call into a code, message and stack trace, classifying it
 * as a SOAP fault, an HTTP protocol error, another web failure or anything else. The constructor
 * does all classification once; the properties only read the stored fields, so Message and
 * StackTrace report the wrapped exception.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;

namespace ZTUtilities.WebServiceHandling
{
	enum ExceptionType
	{
		None,
		Socket,
		Protocol,
		Soap
	};

	class ZTWebServiceException : Exception
	{
		private ExceptionType _type;
		private int _exceptionCode;
		private string _exceptionMessage;
		private string _stackTrace;

		public int Code { get { return _exceptionCode; } }
		public override string Message { get { return _exceptionMessage.Trim(); } }
		/// <summary>
		/// With Code 404 and Message "Not Found" this yields "404 - Not Found"; a zero Code adds no
		/// prefix.
		/// </summary>
		public string FormattedMessage { get { return (Code != 0 ? Code.ToString() + " - " : "") + Message; } }
		public override string StackTrace { get { return _stackTrace; } }
		public override string ToString() { return FormattedMessage + " --> " + StackTrace; }
		public ExceptionType Type { get { return _type; } }
		

		public ZTWebServiceException(Exception ex) {
			if (ex == null) {
				_type = ExceptionType.None;
				_exceptionCode = 0;
				_exceptionMessage = string.Empty;
				_stackTrace = string.Empty;
			}
			else if (ex is SoapException) {

				_type = ExceptionType.Soap;
				_exceptionCode = 0;
				_exceptionMessage = ex.Message;
				_stackTrace = ex.StackTrace;
			}
			else if (ex is WebException) {

				WebException wex = (WebException)ex;
				if (wex.Status == WebExceptionStatus.ProtocolError) {

					_type = ExceptionType.Protocol;

					// The HTTP status code and description come from the server's reply, for
					// example 500 with its status text.
					HttpWebResponse res = (HttpWebResponse)wex.Response;
					if (res != null) {
						_exceptionCode = (int)res.StatusCode;
						_exceptionMessage = res.StatusDescription;
					}
				}
				else {
					_type = ExceptionType.Socket;
					_exceptionCode = 0;
					_exceptionMessage = ((WebException)ex).Status + " - " + ex.Message;
				}

				_stackTrace = ex.StackTrace;
			}
			else {

				_type = ExceptionType.None;
				_exceptionCode = 0;
				_exceptionMessage = ex.Message;
				_stackTrace = ex.StackTrace;
			}
		}
	}
}
