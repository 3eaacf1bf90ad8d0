/*
 * Reports and changes the network settings of one fixed adapter. Local addresses come from DNS
 * resolution of the host's own name, and address renewal goes through IP Helper calls on the
 * adapter's index. The DHCP flag, address, mask, gateway, DNS servers and domain are read and
 * written as values under the adapter's TcpIp registry key. Every registry property reopens that
 * key through EMACRegKey.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Net;
using Microsoft.Win32;

namespace CommonUtilities
{
  /// <remarks>http://www.codeproject.com/KB/cs/NetworkLocationManager.aspx</remarks>
  /// <remarks>http://msdn.microsoft.com/en-us/library/ms908649.aspx#managingnetworkconnections_topic9</remarks>
  /// <remarks>http://msdn.microsoft.com/en-us/library/ms908645.aspx#tootltip_topic2</remarks>
  static class NetworkInterfacesInfo
  {
    private const string ADAPTER_NAME = "EMAC1";
    private const string NETWORK_ADAPTER_REGISTRY_KEY = @"Comm\EMAC1\Parms\TcpIp";
    /// <summary>
    /// Sequential layout with a fixed 128-character inline name, so the struct can be passed by
    /// reference to IpRenewAddress.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct Adapter
    {
      public Int32 Index;
      //(This is the value currently contained in %ADAPTERNAME%.
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
      public String Name;
    }

    [DllImport("Iphlpapi.dll", CharSet = CharSet.Auto)]
    private static extern int GetAdapterIndex(string adapterName, out int adapterIndex);

    [DllImport("Iphlpapi.dll", CharSet = CharSet.Auto)]
    private static extern int IpRenewAddress(ref Adapter adapterInfo);

    /// <summary>
    /// Keeps only the resolved addresses of the requested family, as strings; an empty host name, a
    /// null entry or a null list gives an empty array.
    /// </summary>
    public static string[] GetIpAddresses(AddressFamily family)
    {
      string strHostName = Dns.GetHostName();
      if (strHostName != string.Empty)
      {
        IPHostEntry iphostentry = Dns.GetHostEntry(strHostName);
        if (iphostentry != null)
        {
          IPAddress[] aIpAdd = iphostentry.AddressList;
          if (aIpAdd != null)
          {
            return aIpAdd.Where(ipAdd => ipAdd.AddressFamily == family)
            .Select(ip => ip.ToString()).ToArray();
          }
        }
      }
      return new string[] { };
    }

    public static string GetIpAddress()
    {
      // Returns the first IPv4 address in resolver order, or an empty string when there is none.
      string[] ipAdds = GetIpAddresses(AddressFamily.InterNetwork);
      if (ipAdds.Length > 0)
      {
        return ipAdds.First();
      }
      return string.Empty;
    }

    public static bool IpRenew()
    {
      bool succeed = false;
      int adapterIndex;
      // Both IP Helper calls report success as 0, and a non-zero return from either call makes the
      // result false.
      if (GetAdapterIndex(ADAPTER_NAME, out adapterIndex) == 0) //Success
      {
        Adapter info = new Adapter
        {
          Index = adapterIndex,
          Name = ADAPTER_NAME
        };

        succeed = (IpRenewAddress(ref info) == 0);
      }
      return succeed;
    }

    /// <summary>
    /// Opens the key writable on each access; when the key does not exist OpenSubKey returns null,
    /// and the caller's GetValue or SetValue then throws.
    /// </summary>
    private static RegistryKey EMACRegKey
    {
      get
      {
        return Registry.LocalMachine.OpenSubKey(NETWORK_ADAPTER_REGISTRY_KEY, true);
      }
    }

    public static string AdapterName
    {
      get
      {
        return ADAPTER_NAME;
      }
    }

    public static bool DhcpEnabled
    {
      get
      {
        // A missing EnableDHCP value counts as enabled; the stored DWORD is compared through its
        // string form, so only 1 means true.
        return (EMACRegKey.GetValue("EnableDHCP", "1").ToString() == "1");
      }
      set
      {
        EMACRegKey.SetValue("EnableDHCP", value ? 1 : 0, RegistryValueKind.DWord);
      }
    }

    public static string IpAddress
    {
      get
      {
        return GetStringValue("IpAddress", string.Empty);
      }
      set
      {
        // Written as a one-element multi-string, which is the form GetStringValue unpacks on
        // reading.
        EMACRegKey.SetValue("IpAddress", new string[] { value }, RegistryValueKind.MultiString);
      }
    }

    public static string SubnetMask
    {
      get
      {
        return GetStringValue("Subnetmask", "255.255.255.0");
      }
      set
      {
        EMACRegKey.SetValue("Subnetmask", new string[] { value }, RegistryValueKind.MultiString);
      }
    }

    public static string DefaultGateway
    {
      get
      {
        return GetStringValue("DefaultGateway", string.Empty);
      }
      set
      {
        EMACRegKey.SetValue("DefaultGateway", new string[] { value }, RegistryValueKind.MultiString);
      }
    }

    public static string PrimaryDns
    {
      get
      {
        // The cast throws InvalidCastException if DNS is stored as anything other than a
        // multi-string.
        string[] dns = (string[])EMACRegKey.GetValue("DNS", new string[0]);
        if (dns.Length > 0) return dns[0];
        else return string.Empty;
      }
      set
      {
        string[] dns = new string[2];
        dns[0] = value;
        // The current secondary is read before writing, so setting the primary keeps the second
        // entry; two entries are always written.
        dns[1] = SecondaryDns;
        EMACRegKey.SetValue("DNS", dns, RegistryValueKind.MultiString);
      }
    }

    public static string SecondaryDns
    {
      get
      {
        string[] dns = (string[])EMACRegKey.GetValue("DNS", new string[0]);
        if (dns.Length > 1) return dns[1];
        else return string.Empty;
      }
      set
      {
        string[] dns = new string[2];
        string primaryDns = PrimaryDns;
        // With no primary stored, the new value becomes the primary and the second slot is empty,
        // so a secondary is never written behind a blank first entry.
        if (primaryDns != string.Empty)
        {
          dns[0] = PrimaryDns;
          dns[1] = value;
        }
        else
        {
          dns[0] = value;
          dns[1] = string.Empty;
        }
        EMACRegKey.SetValue("DNS", dns, RegistryValueKind.MultiString);
      }
    }

    public static string PrimaryDomain
    {
      get
      {
        // A missing Domain value gives an empty string.
        return EMACRegKey.GetValue("Domain", string.Empty).ToString();
      }
      set
      {
        EMACRegKey.SetValue("Domain", value, RegistryValueKind.String);
      }
    }

    private static string GetStringValue(string valueName, string defaultValue)
    {
      object val = EMACRegKey.GetValue(valueName);
      if (val == null) return defaultValue;
      // A multi-string yields its first element, so {"a","b"} gives a; an empty array falls back
      // to defaultValue, and any other type is returned through ToString.
      if (val is string[])
      {
        //On the variable is serialized an array of strings, we get the first value
        string[] vals = (string[])val;
        if (vals != null && vals.Length > 0)
        {
          return vals[0];
        }
        return defaultValue;
      }
      return val.ToString();
    }
  }
}
