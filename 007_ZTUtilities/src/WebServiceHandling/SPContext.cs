/*
 * Holds a username, password and environment for service calls. HRTerminals_SPContext builds a new
 * instance from the SPCONTEXT configuration section on each read, and each constructor call takes
 * the environment from that section's Company value, even when the credentials are passed in.
 */
using System;

using BravoNor;

namespace ZTUtilities.WebServiceHandling
{
    internal class SPContext
    {
        private string _username;
        private string _password;
        private string _environment;

        public string Username
        {
            get
            {
                return _username;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
        }

        public string Environment
        {
            get
            {
                return _environment;
            }
        }

        public static SPContext HRTerminals_SPContext
        {
            get
            {
                string username = Configuration.GetValue(SectionDef.SPCONTEXT, ParamDef.UserName);
                string password = Configuration.GetValue(SectionDef.SPCONTEXT, ParamDef.Password);
                return new SPContext(username, password);
            }
        }

        public SPContext(string username, string password)
        {
            _username = username;
            _password = password;
            // Read at construction, so a later configuration change needs a new instance.
            _environment = Configuration.GetValue(SectionDef.SPCONTEXT, ParamDef.Company);
        }
    }
}
