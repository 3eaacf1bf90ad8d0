using System;
using System.Net;

using BravoNor;

namespace ZTUtilities.Utility
{
    static class WebProxyManager
    {
        /// <summary>
        /// Returns null when proxy use is turned off, which WebRequest takes as sending without a
        /// proxy.
        /// </summary>
        public static WebProxy GetProxy()
        {
            if (!Configuration.GetValueAsBool(SectionDef.Client, ParamDef.UseProxy))
            {
                return null;
            }
            else
            {
                String address = Configuration.GetValue(SectionDef.Client, ParamDef.ProxyAddress);
                Int32 port = Configuration.GetValueAsInt(SectionDef.Client, ParamDef.ProxyPort);
                bool bypass = Configuration.GetValueAsBool(SectionDef.Client, ParamDef.ProxyLocalBypass);
                String user = Configuration.GetValue(SectionDef.Client, ParamDef.ProxyUserName);
                String pass = Configuration.GetValue(SectionDef.Client, ParamDef.ProxyPassword);
                // Credentials are always attached, even when the user name and password are empty.
                return new WebProxy(address, port) { BypassProxyOnLocal=bypass, Credentials = new NetworkCredential(user, pass) };
            }
        }
    }
}
