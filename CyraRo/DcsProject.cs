/*
 * Reads and writes one project as a single "Project" XML element carrying a Name attribute and up
 * to three child sections. ImportXML checks the element name and the Name attribute, then loads
 * the optional Layout through the layout's own ImportXML. It then reads the state machine with a
 * DataContractSerializer and the configuration items with an XmlSerializer. ExportXML writes the
 * same shape back. Both directions build the state-machine serializer the same way, so the set of
 * known types matches on read and write.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using AS_DynamicCellSUpervisorData;
using DCSUIComponent;
using GarviTo;

namespace CyraRo
{
    /// <summary>
    /// One Dynamic Cell Supervisor project: a name, its screen layout, its state machine and the
    /// configuration items whose defaults are written before the machine starts. Kept as one
    /// "Project" element: the layout in its own Layout XML, the state machine as data-contract
    /// XML and the configuration items as the settings XML.
    /// </summary>
    public class DcsProject : IXmlPresistStorage
    {
        public DcsProject()
        {
            ProjectName = string.Empty;
            ConfigurationItems = new ConfigSettingParameterCollection();
        }

        public string ProjectName { get; set; }

        public AS_StateMachine StateMachine { get; set; }

        public DCSUILayout Layout { get; set; }

        public ConfigSettingParameterCollection ConfigurationItems { get; set; }

        /// <summary>
        /// The state machine is a graph (transitions point at states), so references are kept;
        /// every concrete model type is known to the serializer.
        /// </summary>
        private static DataContractSerializer StateMachineSerializer()
        {
            // Takes every non-abstract type in the state machine's assembly that derives from
            // DCS_Object as a known type. A new model type there is picked up without being
            // listed, but a type outside that hierarchy cannot be serialized.
            var known = typeof(AS_StateMachine).Assembly.GetTypes()
                .Where(t => typeof(DCS_Object).IsAssignableFrom(t) && !t.IsAbstract);
            // The arguments mean no object-count limit, keep extension data, and preserve object
            // references. Shared states are then written once and referenced by id, which lets a
            // graph with cycles round-trip.
            return new DataContractSerializer(typeof(AS_StateMachine), known, int.MaxValue, false, true, null);
        }

        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            XmlNode child = null;
            DCSUILayout layout = null;

            errdesc = "";
            if (node.Name != "Project")
            {
                errdesc = "(DcsProject) Invalid node type : " + node.Name;
                return false;
            }
            ProjectName = ImportExportHelper.GetAttribute(node, "Name");
            if (ProjectName == null)
            {
                errdesc = "(DcsProject) Name attribute not found : " + node.Name;
                return false;
            }
            // A missing Layout section gives a null Layout. A failed layout import returns before
            // Layout is assigned, but ProjectName has already been overwritten by then.
            child = node.SelectSingleNode("Layout");
            if (child != null)
            {
                layout = new DCSUILayout();
                if (layout.ImportXML(child, ref errdesc) == false) { return false; }
            }
            Layout = layout;
            try
            {
                child = node.SelectSingleNode("StateMachine/*");
                StateMachine = (child == null) ? null : (AS_StateMachine)StateMachineSerializer().ReadObject(new XmlNodeReader(child));
                child = node.SelectSingleNode("ConfigurationItems/*");
                // With no content the collection is empty, never null, matching the constructor.
                ConfigurationItems = (child == null) ? new ConfigSettingParameterCollection()
                    : (ConfigSettingParameterCollection)new XmlSerializer(typeof(ConfigSettingParameterCollection)).Deserialize(new XmlNodeReader(child));
            }
            catch (Exception ex)
            {
                // Any read error ends up here and is reported through errdesc, and properties
                // assigned before the failure keep their new values.
                errdesc = "(DcsProject) Bad / invalid state machine or configuration items : " + ex.Message;
                return false;
            }
            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlNode node = doc.CreateElement("Project");
            XmlNode child = null;
            StringWriter text = null;

            ImportExportHelper.AppendAttribute(doc, node, "Name", ProjectName);
            if (Layout != null)
            {
                node.AppendChild(Layout.ExportXML(doc));
            }
            // The StateMachine and ConfigurationItems elements are always written, even when their
            // content is absent.
            child = node.AppendChild(doc.CreateElement("StateMachine"));
            if (StateMachine != null)
            {
                text = new StringWriter();
                // The declaration is omitted because the text becomes InnerXml, and an XML
                // declaration inside an element would not parse.
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    StateMachineSerializer().WriteObject(writer, StateMachine);
                }
                child.InnerXml = text.ToString();
            }
            child = node.AppendChild(doc.CreateElement("ConfigurationItems"));
            text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(ConfigSettingParameterCollection)).Serialize(writer, ConfigurationItems);
            }
            child.InnerXml = text.ToString();
            return node;
        }
    }
}
