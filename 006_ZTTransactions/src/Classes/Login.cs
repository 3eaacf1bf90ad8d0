/*
 * Holds one session's language, user name, authentication token and PIN status; only code in the
 * same assembly can set them. Each read of SPContext builds a new context from the user name and
 * the prefixed token.
 */
using System;
using System.Security.Cryptography;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Classes
{
    /// <summary>
    /// It contains all login information for a communitacion with HRPortal server
    /// </summary>
    public class Login
    {
        private string _language;
        private string _username;
        private string _authToken;
        private PinStatus _pinStatus;

        public string Language { get { return _language; } internal set { _language = value; } }
        public string Username { get { return _username; } internal set { _username = value; } }
        /// <summary>
        /// The setter stores the raw token and the getter adds the "TOTEM_" prefix. Assigning the
        /// getter's result back would therefore store a token that gets the prefix twice.
        /// </summary>
        public string AuthenticationToken { get { return "TOTEM_" + _authToken; } internal set { _authToken = value; } }
        public PinStatus PinStatus { get { return _pinStatus; } internal set { _pinStatus = value; } }

        /// <summary>
        /// A new context is built on each access, so it always reflects the current Username and
        /// token.
        /// </summary>
        internal SPContext SPContext { get { return new SPContext(Username, AuthenticationToken); } }

        public override string ToString()
        {
            return Username;
        }

        public string print()
        {
            return String.Format("\n\t\tusername = {0}\n\t\tlanguage = {1}\n\t\tPIN status = {2}", _username, _language, _pinStatus.ToString());
        }
    }
}
