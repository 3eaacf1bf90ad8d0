/*
 * Holds a user name, a level and a password that is decrypted once, at construction, through
 * PasswordEncryptor.Decrypt. SaveUser passes the name and the clear password to the native
 * NTLMSetUserInfo export and returns its result.
 */
using System.Runtime.InteropServices;

namespace CommonUtilities.OS
{
    public class NTLMUser
    {
        [DllImport("Ntlmssp.dll", EntryPoint = "NTLMSetUserInfo")]
        static extern bool NTLMSetUserInfo(string user, string password);

        private string _username;
        public string Username
        {
            get { return _username; }
        }

        private int _level;
        public int Level
        {
            get { return _level; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
        }

        public NTLMUser(string username, int level, string encryptedPassword)
        {
            _username = username;
            _level = level;
            // The clear text is stored, not the encrypted string, so the Password property returns
            // the decrypted value.
            _password = PasswordEncryptor.Decrypt(encryptedPassword);
        }

        public bool SaveUser()
        {
            return NTLMSetUserInfo(_username, _password);
        }

    }
}
