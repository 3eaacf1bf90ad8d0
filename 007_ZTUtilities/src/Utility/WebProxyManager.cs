/*
 * Builds the web proxy for outgoing requests from the System configuration section: address, port,
 * local bypass and credentials. When UseProxy is off it returns null, which, assigned to a
 * request's Proxy, makes that request connect without any proxy.
 */
using System;
using System.Net;

using BravoNor;

namespace ZTUtilities.Utility
{
    static class WebProxyManager
    {
        public static WebProxy GetProxy()
        {
            if (!Configuration.GetValueAsBool(SectionDef.System, ParamDef.UseProxy))
            {
                return null;
            }
            else
            {
                String address = Configuration.GetValue(SectionDef.System, ParamDef.ProxyAddress);
                Int32 port = Configuration.GetValueAsInt(SectionDef.System, ParamDef.ProxyPort);
                bool bypass = Configuration.GetValueAsBool(SectionDef.System, ParamDef.ProxyByPassOnLocal);
                String user = Configuration.GetValue(SectionDef.System, ParamDef.ProxyUser);
                String pass = Configuration.GetValue(SectionDef.System, ParamDef.ProxyPassword);
                return new WebProxy(address, port) { BypassProxyOnLocal=bypass, Credentials = new NetworkCredential(user, pass) };
            }
        }
    }
}
