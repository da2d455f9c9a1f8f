// Stand-in data of the Cell Supervisor service: the tab tree (tabs, sections, groups, items), the
// localized names, the PLC items with their values and the event messages/fields, read from one XML file
// on each call, so a value changed in the file shows on the next call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MelsaNix;

namespace CellSupervisorService
{
    public class CellSupervisorData
    {
        public CSTabCollection Tabs = new CSTabCollection();
        public List<LocalizedName> LocalizedNames = new List<LocalizedName>();
        public ASEPLCStatusCollection PLCItems = new ASEPLCStatusCollection();
        public ASEMessageFieldCollection EventMessages = new ASEMessageFieldCollection();
        public ASEMessageFieldCollection EventFields = new ASEMessageFieldCollection();

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(CellSupervisorData));

        public static CellSupervisorData Read(string path)
        {
            using (var stream = File.OpenRead(path))
                return (CellSupervisorData)serializer.Deserialize(stream);
        }
    }

    /// <summary>The name of a tab, section, group or item (by Id) in one culture.</summary>
    public class LocalizedName
    {
        [XmlAttribute] public Guid Id;
        [XmlAttribute] public string Culture;
        [XmlAttribute] public string Text;
    }
}
