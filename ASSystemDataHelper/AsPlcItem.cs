/*
 * Represents one PLC item with a name, description, value type and unique name, read from and
 * written to a <PlcItem> element whose attributes carry those four values. ImportXML requires Name
 * and ValueType to be present and non-empty, while Description and UniqueName are optional and
 * default to empty. AsPlcItemComparer orders items by Name for sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ASSystemDataHelper
{
    public class AsPlcItem : IXmlPresistStorage
    {
        public String Name { get; set; }
        public String Description { get; set; }
        public String ValueType { get; set; }
        public String UniqueName { get; set; }

        /// <summary>
        /// Reads all attributes in one pass, and the checks run only after every attribute has been
        /// seen, so attribute order in the XML does not matter.
        /// </summary>
        public bool ImportXML(XmlNode node, ref String errdesc)
        {
            XmlAttribute attrib = null;
            Boolean f_foundname = false;
            Boolean f_foundvaluetype = false;
            String name = "";
            String descr = "";
            String valuetype = "";
            String uniquename = "";

            errdesc = "";

            if (node.Name != "PlcItem")
            {
                errdesc = "(AsPlcItem) Invalid node type : " + node.Name;
                return false;
            }

            if (node.Attributes == null)
            {
                errdesc = "(AsPlcItem) No attributes defined : " + node.Name;
                return false;
            }

            for (int i = 0; i < node.Attributes.Count; i++)
            {
                attrib = node.Attributes[i];
                if (attrib.Name == "Name")
                {
                    f_foundname = true;
                    name = attrib.Value;
                }

                // Description and UniqueName are optional: if either is absent it stays empty and
                // no error is raised.
                if (attrib.Name == "Description")
                {
                    descr = attrib.Value;
                }

                if (attrib.Name == "ValueType")
                {
                    f_foundvaluetype = true;
                    valuetype = attrib.Value;
                }

                if (attrib.Name == "UniqueName")
                {
                    uniquename = attrib.Value;
                }
            }

            if (!f_foundname)
            {
                errdesc = "(PlcItem) Name attribute not found : " + node.Name;
                return false;
            }

            if (!f_foundvaluetype)
            {
                errdesc = "(PlcItem) ValueType attribute not found : " + node.Name;
                return false;
            }

            this.Name = name;

            if (this.Name == "")
            {
                errdesc = "(PlcItem) Bad / invalid value for Name : " + node.Name;
                return false;
            }

            // Only Description is trimmed. The other values are stored as read, so a Name made of
            // a single space passes the empty check.
            this.Description = descr.Trim(); 
            
            // Set unique name. For this case we just copy the value we got from the file.
            this.UniqueName = uniquename; 

            // ValueType is checked last, after Name, Description and UniqueName are already
            // stored, so a failure here leaves those three updated.
            this.ValueType = valuetype;

            if (this.ValueType == "")
            {
                errdesc = "(PlcItem) Bad / invalid value for ValueType : " + node.Name;
                return false;
            }

            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlAttribute attrib = null;

            // All four attributes are written, including Description and UniqueName when they are
            // empty.
            XmlNode node = doc.CreateElement("PlcItem");

            // Create attributes
            attrib = doc.CreateAttribute("Name");
            node.Attributes.Append(attrib);
            attrib.Value = Name;

            attrib = doc.CreateAttribute("Description");
            node.Attributes.Append(attrib);
            attrib.Value = Description;

            attrib = doc.CreateAttribute("ValueType");
            node.Attributes.Append(attrib);
            attrib.Value = ValueType;

            attrib = doc.CreateAttribute("UniqueName");
            node.Attributes.Append(attrib);
            attrib.Value = UniqueName;

            return node;
        }
    }

    public class AsPlcItemComparer : IComparer<AsPlcItem>
    {
        /// <summary>
        /// Puts null items before non-null ones and treats two nulls as equal; otherwise it
        /// compares Name with String.CompareTo, which uses the current culture's ordering.
        /// </summary>
        public int Compare(AsPlcItem x, AsPlcItem y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            return x.Name.CompareTo(y.Name);
        }
    }
}
