using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace WAIASApplicationLibrary
{
    /// <summary>
    /// One WCF service of this machine, as listed in WCFServiceInfo.xml under
    /// ApplicationSetting.GetWCFDir().
    /// </summary>
    public class WCFServiceInfo
    {
        public string Name { get; set; }
        /// <summary>
        /// Name of the adapter whose address the service is reached at.
        /// </summary>
        public string NetworkAdapter { get; set; }
    }

    /// <summary>
    /// The WCFServiceInfo.xml file: read with GarviTo.DALNEZOConfigHelper.Load.
    /// </summary>
    [XmlRoot("WCFServiceInfoCollection")]
    public class WCFServiceInfoCollection : List<WCFServiceInfo>
    {
    }

    public static class WCFServiceHelper
    {
        public const string InspectionServiceName = "Inspection";

        /// <summary>
        /// The entry named "Inspection" in WCFServiceInfo.xml; null when the file or the entry is
        /// missing.
        /// </summary>
        public static WCFServiceInfo LoadInspectionWCFServiceInfo()
        {
            string filename = Path.Combine(ApplicationSetting.GetWCFDir(), "WCFServiceInfo.xml");
            if (!File.Exists(filename))
                return null;
            WCFServiceInfoCollection services = GarviTo.DALNEZOConfigHelper.Load<WCFServiceInfoCollection>(filename);
            if (services == null)
                return null;
            return services.Find(s => s.Name == InspectionServiceName);
        }
    }
}
