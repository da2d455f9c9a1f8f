using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace WAIASApplicationLibrary
{
    /// <summary>
    /// A network adapter by name and its first IPv4 address ("" when it has none).
    /// </summary>
    public class AdapterInformation
    {
        public string Name = "";
        public string Address = "";
    }

    public class AdapterInformationCollection : List<AdapterInformation>
    {
    }

    /// <summary>
    /// Lists the machine's adapters through System.Net.NetworkInformation, which works on Windows
    /// and under Mono alike.
    /// </summary>
    public static class NetworkHelper
    {
        /// <summary>
        /// Every adapter that is not down, loopback included.
        /// </summary>
        public static AdapterInformationCollection GetAdapters()
        {
            AdapterInformationCollection adapters = new AdapterInformationCollection();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Down)
                    continue;
                AdapterInformation entry = new AdapterInformation();
                entry.Name = ni.Name;
                foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                {
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        entry.Address = ua.Address.ToString();
                        break;
                    }
                }
                adapters.Add(entry);
            }
            return adapters;
        }

        /// <summary>
        /// The address of the named adapter; 127.0.0.1 when the name is empty, not found or the
        /// adapter has no IPv4 address.
        /// </summary>
        public static string GetNetworkAddress(string adapterName)
        {
            if (!string.IsNullOrEmpty(adapterName))
            {
                foreach (AdapterInformation entry in GetAdapters())
                {
                    if (entry.Name == adapterName && entry.Address != "")
                        return entry.Address;
                }
            }
            return "127.0.0.1";
        }
    }
}
