using System;
using System.Management;
using System.Collections.Generic;

namespace WelnoTec
{
    /// <summary>
    /// Builds adapter entries in two WMI passes: first Win32_NetworkAdapter for name, index and
    /// physical flag, then Win32_NetworkAdapterConfiguration to fill in addresses by matching
    /// InterfaceIndex.
    /// </summary>
    public class NetworkConnectionHelper
    {

        /// <summary>
        /// Gets an collection of NetworkAdapterEntry items. I.e., enumerated network adapters, using ManagementObjectSearcher and ManagementObjectCollection. Only "physically enabled" adapterss are enumerated.
        /// </summary>
        /// <returns>NetworkAdapterEntry[]</returns>
        public static NetworkAdapterEntry[] GetAdapters()
        {
            // Enumerate network adapters and located adapters with valid IP address (well, first address in array of potentially multiple IP addresses configured to each adapter)
            return NetworkConnectionHelper.GetAdapters(true);
        }

        /// <summary>
        /// Gets an collection of NetworkAdapterEntry items. I.e., enumerated network adapters, using ManagementObjectSearcher and ManagementObjectCollection.
        /// </summary>
        /// <param name="enabledonly">If false, then also adapter entires are returned for the physically disabled network adapters! Otherwise (default) only "physically enabled" adapterss are enumerated.</param>
        /// <returns>NetworkAdapterEntry[]</returns>
        public static NetworkAdapterEntry[] GetAdapters(bool enabledonly)
        {
            // Collection of adapter records which will be returned by this method
            NetworkAdapterEntryCollection localaddresses = new NetworkAdapterEntryCollection();

            // Local entry used inside of method
            NetworkAdapterEntry entry = null;

            // Search of network device/adapter objects
            ManagementObjectSearcher searcher = null;

            // Collection of MI objects returned by ManagementObjectSearcher
            ManagementObjectCollection moc = null;

            // Attributes of network adapter object returned by ManagementObjectSearcher
            UInt32 index = 0;
            String name = null;

            // Attributes of network adapter configuration object returned by ManagementObjectSearcher
            String address = null;

            bool physical = false;

            int i = 0;


            // Create MI object search and find adapters
            if (true == enabledonly)
            {
                // Search enabled adapters only
                searcher = new ManagementObjectSearcher("SELECT * From Win32_NetworkAdapter where NetEnabled = true");
            }
            else
            {
                // Search all adapters
                searcher = new ManagementObjectSearcher("SELECT * From Win32_NetworkAdapter");
            }

            // Get all objects matching the search
            moc = searcher.Get();


            // Each cast below unboxes the WMI property directly, so a property that comes back
            // null for some adapter throws here and ends the whole enumeration.
            foreach (ManagementObject wmi in moc)
            {
                // Read attributes of Win32_NetworkAdapter object instance
                entry = new NetworkAdapterEntry();

                // Read network adapter index, which tells which NetworkAdapterConfiguration correspond to this NetworkAdapter
                index = (UInt32)wmi["InterfaceIndex"];

                // Get device name
                name = (string)wmi["Name"];

                // Get device "is hardware present" attribute
                physical = (bool)wmi["PhysicalAdapter"];

                // Every adapter matched by the first query gets an entry, even if no address is
                // found later; those keep Address as an empty string.
                entry.Name = name;
                entry.Index = index;
                entry.Physical = physical;

                // Add record to list of returned network adapter entries
                localaddresses.Add(entry);
            }

            // Clear results and searcher objects
            moc.Dispose();
            // The searcher variable is reused for the second query, so it has to be disposed here
            // before it is replaced.
            searcher.Dispose();



            // Search IP bound network devices
            searcher = new ManagementObjectSearcher("SELECT * From Win32_NetworkAdapterConfiguration WHERE IPEnabled = 1");

            // Get all objects matching the search
            moc = searcher.Get();


            // Only IP-enabled configurations are read, so adapters without IP binding keep their
            // default address.
            foreach (ManagementObject wmi in moc)
            {
                // Get device address
                address = ((string[])wmi["IPAddress"])[0];

                // Only element zero of the address array is looked at; any further addresses
                // configured on the same adapter are ignored.
                if (null != address)
                {
                    // Read network adapter index, which tells which NetworkAdapter correspond to this NetworkAdapterConfiguration
                    index = (UInt32)wmi["InterfaceIndex"];

                    // Find index in our host address list
                    for (i = 0; i < localaddresses.Count; i++)
                    {
                        // The loop does not break on a match, so every entry sharing this index
                        // gets the address, and a later configuration with the same index
                        // overwrites an earlier one.
                        if (index == localaddresses[i].Index)
                        {
                            // Store address as first one from potential array of addresses
                            localaddresses[i].Address = address;
                        }
                    }
                }
            }


            // Clear results and searcher objects
            moc.Dispose();
            // Disposed in the same order as after the first pass: the result collection first,
            // then the searcher that produced it.
            searcher.Dispose();



            // Return detected adapters as an array of NetworkAdapterEntry[]
            return localaddresses.ToArray();

        }
    } // End of NetworkConnectionHelper

    /// <summary>
    /// Describes a network devices attributes. Properties Physical, Name, Index and Address are maintained during enumeration. 
    /// </summary>
    public class NetworkAdapterEntry
    {
        public bool Physical = false;
        public String Name = "";
        /// <summary>
        /// Defaults to uint.MaxValue (4294967295) until enumeration sets the real index.
        /// </summary>
        public uint Index = uint.MaxValue;

        /// <summary>
        /// Empty rather than null, so callers can read it without a null check when no IP
        /// configuration matched.
        /// </summary>
        public String Address = "";
    } // End of NetworkAdapterEntry

    /// <summary>
    /// Collection of NetworkAdapterEntry's. Used for managing adapter enumeration results.
    /// </summary>
    public class NetworkAdapterEntryCollection : System.Collections.Generic.List<NetworkAdapterEntry>
    {

    } // End of NetworkAdapterEntryCollection
}
