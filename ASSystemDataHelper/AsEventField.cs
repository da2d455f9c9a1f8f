/*
 * Describes one event field: a name, a type string, nested fields for a table-like field, and a
 * list of enum value names. ImportXML reads an <EventField> element and requires non-empty Name
 * and FieldType attributes. It reads any <FieldList> children recursively through new AsEventField
 * instances and collects the Name of each <Enum> child. Nested fields get ParentObject set here,
 * while ParentEvent is left to AsEvent.ImportXML, which sets it over the whole tree. ExportXML
 * writes the element back with FieldList first, then one Enum element per enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ASSystemDataHelper
{
    public class AsEventField : IXmlPresistStorage
    {
        public String FieldName { get; set; }
        public String FieldType { get; set; }
        /// <summary>
        /// Set by AsEvent after an import, or directly by AsSystemDataHelper; ImportXML in this
        /// class leaves it untouched.
        /// </summary>
        public AsEvent ParentEvent { get; set; }
        /// <summary>
        /// Null for a field that sits directly under an event; for a nested field it is the field
        /// whose Fields list contains it.
        /// </summary>
        public AsEventField ParentObject { get; set; }
        public List<AsEventField> Fields { get; set; }
        public List<String> Enums { get; set; }

        public AsEventField()
        {
            ParentObject = null;
            Fields = new List<AsEventField>();
            Enums = new List<String>();
        }

        #region "IXmlPresistSotrage implementation"

        public bool ImportXML(XmlNode node, ref String errdesc)
        {
            XmlAttribute attrib = null;
            XmlNode cnode = null;
            Boolean f_foundname = false;
            Boolean f_foundtype = false;
            XmlNode fieldnode = null;
            String name = "";
            String ftype= "";
            AsEventField evetfield = null;

            errdesc = "";
            // Both lists are cleared, so importing twice into one instance does not append again.
            Fields.Clear();
            Enums.Clear();

            if (node.Name != "EventField")
            {
                errdesc = "(AsPlcItem) Invalid node type : " + node.Name;
                return false;
            }

            if (node.Attributes == null)
            {
                errdesc = "(AsEventField) No attributes defined : " + node.Name;
                return false;
            }

            for (int i = 0; i < node.Attributes.Count; i++ )
            {
                attrib = node.Attributes[i];
                if (attrib.Name == "Name")
                {
                    f_foundname = true;
                    name = attrib.Value;
                }
                
                // Both attributes are picked up in one pass over the attributes; any other
                // attribute is ignored.
                if (attrib.Name == "FieldType")
                {
                    f_foundtype = true;
                    ftype = attrib.Value;
                }
            }

            if (!f_foundname )
            {
                errdesc = "(AsEventField) Name attribute not found : " + node.Name;
                return false;
            }

            if (!f_foundtype)
            {
                errdesc = "(AsEventField) ValueType attribute not found : " + node.Name;
                return false;
            }
             
            // FieldName is assigned before its empty-value check, and FieldType before its own
            // check, so a failed import can leave either property changed.
            this.FieldName = name;

            if (this.FieldName == "")
            {
                errdesc = "(AsEventField) Bad / invalid value for Name : " + node.Name;
                return false;
            }

            this.FieldType = ftype;

            if (this.FieldType == "")
            {
                errdesc = "(AsEventField) Bad / invalid value for FieldType : " + node.Name;
                return false;
            }

            // Import extra data
            if (node.ChildNodes != null && node.ChildNodes.Count > 0)
            {
                // FieldList and Enum children are both read whatever FieldType says, so one field
                // can carry nested fields and enum names at once. Several FieldList elements all
                // append to the same Fields list.
                cnode = node.ChildNodes[0];
                while (cnode != null)
                {
                    // Get field list (for table)
                    if (cnode.Name == "FieldList")
                    {
                        if (cnode.ChildNodes != null && cnode.ChildNodes.Count > 0)
                        {
                            fieldnode = cnode.ChildNodes[0];
                            while (fieldnode != null)
                            {
                                evetfield = new AsEventField();
                                // Any child of FieldList that is not an EventField element, a
                                // comment included, fails the nested import. That failure aborts
                                // this field and each level above it, all with the same errdesc.
                                if (!evetfield.ImportXML(fieldnode, ref errdesc))
                                {
                                    return false;
                                }
                                evetfield.ParentObject = this;
                                Fields.Add(evetfield);
                                fieldnode = fieldnode.NextSibling;
                            }
                        }
                    }

                    // Get enum list (for enum)
                    if (cnode.Name == "Enum" ) 
                    {
                        if (cnode.Attributes != null)
                        {
                            // Only the Name attribute is kept; an Enum element without one adds
                            // nothing, and its Type attribute is not read.
                            for (int i = 0; i < cnode.Attributes.Count; i++)
                            {
                                attrib = cnode.Attributes[i];
                                if (attrib.Name == "Name")
                                {
                                    Enums.Add(attrib.Value);
                                }
                            }
                        }
                    }
                    cnode = cnode.NextSibling;
                }
            }

            return true;
        }
        
        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlAttribute attrib = null;

            XmlNode node = doc.CreateElement("EventField");
            XmlNode listnode = null;
            XmlNode fieldnode = null;
            int i = 0;

            // Create attributes
            attrib = doc.CreateAttribute("Name");
            node.Attributes.Append(attrib);
            attrib.Value = FieldName;

            attrib = doc.CreateAttribute("FieldType");
            node.Attributes.Append(attrib);
            attrib.Value = FieldType;

            if (Fields != null && Fields.Count > 0)
            {
                listnode = doc.CreateElement("FieldList");
                node.AppendChild(listnode);

                for (i = 0; i < Fields.Count; i++)
                {
                    fieldnode = Fields[i].ExportXML(doc);
                    if (fieldnode != null)
                        listnode.AppendChild(fieldnode);
                }
            }

            // Each enum name becomes its own Enum element with a fixed Type of int, which
            // ImportXML ignores when it reads the element back.
            if (Enums != null && Enums.Count > 0)
            {
                for(i = 0; i < Enums.Count; i++ )
                {
                    fieldnode = doc.CreateElement("Enum");
                    node.AppendChild(fieldnode);
                    // An element made by CreateElement has an attribute collection, so this branch
                    // runs for each enum name.
                    if (fieldnode.Attributes != null)
                    {
                        attrib = doc.CreateAttribute("Name");
                        fieldnode.Attributes.Append(attrib);
                        attrib.Value = Enums[i];

                        attrib = doc.CreateAttribute("Type");
                        fieldnode.Attributes.Append(attrib);
                        attrib.Value = "int";
                    }
                }
            }

            return node;
        }

        #endregion

    }
}
