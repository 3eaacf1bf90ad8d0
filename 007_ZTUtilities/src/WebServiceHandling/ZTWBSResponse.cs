using System;


namespace ZTUtilities.WebServiceHandling
{
    /// <summary>
    /// Represents the response type to be used on Web Methods.
    /// </summary>
    /// <typeparam name="T"><see cref="System.Type"/> of the data content to be returned on the resposne.</typeparam>
    public class ZTWBSResponse<T>
    {        
        /// <summary>
        /// Fields are set only in constructors, so a response never changes after creation.
        /// </summary>
        private StatusValues _status;
        private int _errorCode;
        private string _message;
        private T _dataContent;
                
        /// <summary>
        /// Gets the corresponding <see cref="ZTUtilities.WebServiceHandling.StatusValues"/> for the response.
        /// </summary>
        public StatusValues Status
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Gets the error code number for the response.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
        }

        /// <summary>
        /// Gets the message for the response.
        /// </summary>
        public string Message
        {
            get
            {
                // Trimmed on every read; a null message reads as empty.
                return (_message ?? String.Empty).Trim();
            }
        }


        /// <summary>
        /// Gets the data content for the response.
        /// </summary>
        public T DataContent
        {
            get
            {
                return _dataContent;
            }
        }


        /// <summary>
        /// Gets a formatted string with the <see cref="ZTUtilities.WebServiceHandling.StatusValues"/>, and the message.
        /// </summary>
        public string FormattedErrorMessage
        {
            get
            {
                return Status.ToString() + ": " + FormattedRawErrorMessage;                
            }
        }


        /// <summary>
        /// Gets a formatted error message with the message and, if setted, the error code.
        /// </summary>
        public string FormattedRawErrorMessage
        {
            get
            {
                // An error code of 0 means no code, so it is left out: code 12 with message
                // "Timeout" gives "12 - Timeout", code 0 gives "Timeout".
                return ( ErrorCode != 0 ? ErrorCode.ToString() + " - " : "" ) + Message;
            }
        }

        /// <summary>
        /// Initializes a new <see cref="ZTWBSResponse{T}"/> instance to be used from a method or process.
        /// </summary>
        /// <param name="status"><see cref="StatusValues"/> for the response.</param>
        /// <param name="errorCode">Error code for the response.</param>
        /// <param name="message">Message text for the response.</param>
        /// <param name="dataContent">Data content for the response.</param>
        public ZTWBSResponse(StatusValues status, int errorCode, string message, T dataContent)
        {
            _status = status;
            _errorCode = errorCode;
            _message = message;
            _dataContent = dataContent;
        }

        /// <summary>
        /// Initializes a new <see cref="ZTWBSResponse{T}"/> instance to be used from a method or process.
        /// </summary>
        /// <param name="status"><see cref="StatusValues"/> for the response.</param>
        /// <param name="errorCode">Error code for the response.</param>
        /// <param name="message">Message text for the response.</param>        
        public ZTWBSResponse(StatusValues status, int errorCode, string message) : 
            this(status, errorCode, message, default(T))
        {            
        }

        /// <summary>
        /// Initializes a new <see cref="ZTWBSResponse{T}"/> instance to be used when an exception has occurred.
        /// </summary>
        /// <param name="status"><see cref="StatusValues"/> for the response.</param>
        /// <param name="ex"><see cref="System.Exception"/> that has occurred.</param>
        public ZTWBSResponse(StatusValues status, Exception ex) : 
            this(status, 0, ex.Message)
        {
        }


        /// <summary>
        /// Initializes a new <see cref="ZTWBSResponse{T}"/> instance to be used when an exception has occurred.
        /// </summary>
        /// <param name="ex"><see cref="System.Exception"/> that has occurred.</param>        
        public ZTWBSResponse(Exception ex) : this(StatusValues.EX, ex)
        {                        
        }
    }
}
