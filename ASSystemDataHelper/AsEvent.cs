/*
 * Holds one event as a name plus a list of fields, and reads or writes it as an <Event> element
 * with a Name attribute and an optional <FieldList> of <EventField> children. ImportXML checks the
 * element and passes each field node to AsEventField.ImportXML. It then walks the whole field tree
 * so that each field, nested or not, points back to this event through ParentEvent. ExportXML
 * writes the same shape back and leaves out FieldList when there are no fields, so ImportXML can
 * read an export again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using WAIASApplicationLibrary;

namespace ASSystemDataHelper
{
    public class AsEvent : IXmlPresistStorage
    {
        public String EventName { get; set; }
        /// <summary>
        /// Created empty by the constructor; ImportXML clears it and refills it in document order.
        /// </summary>
        public List<AsEventField> FieldsList { get; set; }

        
        public AsEvent()
        {
            FieldsList = new List<AsEventField>();
        }
        #region "IXmlPresistSotrage implementation"

        public bool ImportXML(XmlNode node, ref String errdesc)
        {
            XmlAttribute attrib = null;
            XmlNode cnode = null;
            Boolean f_foundname = false;
            XmlNode fieldnode = null;
            String name = "";
            AsEventField evetfield = null;

            errdesc = "";
            // Cleared first so that a repeated import replaces the fields instead of appending; if
            // a later check fails, the list stays empty or only partly filled.
            FieldsList.Clear();

            if (node.Name != "Event")
            {
                errdesc = "(AsEvent) Invalid node type : " + node.Name;
                return false;
            }

            if (node.Attributes == null)
            {
                errdesc = "(AsEvent) No attributes defined : " + node.Name;
                return false;
            }

            // Comb attributes
            for (int i = 0; i < node.Attributes.Count; i++ )
            {
                attrib = node.Attributes[i];
                if (attrib.Name == "Name")
                {
                    f_foundname = true;
                    name = attrib.Value;
                }
            }

            if (!f_foundname )
            {
                errdesc = "(AsEventField) Name attribute not found : " + node.Name;
                return false;
            }

            this.EventName = name;

            if (this.EventName == "")
            {
                errdesc = "(AsEventField) Bad / invalid value for Name : " + node.Name;
                return false;
            }

            // Import extra data
            if (node.ChildNodes != null && node.ChildNodes.Count > 0)
            {
                // Walks every child of the Event element; only children named FieldList are read,
                // and any other child is passed over.
                cnode = node.ChildNodes[0];
                while (cnode != null)
                {
                    // Get field list
                    if (cnode.Name == "FieldList")
                    {
                        if (cnode.ChildNodes != null && cnode.ChildNodes.Count > 0)
                        {
                            fieldnode = cnode.ChildNodes[0];
                            while (fieldnode != null)
                            {
                                evetfield = new AsEventField();
                                // The first field that fails stops the whole import with that
                                // field's errdesc. Fields already added stay in FieldsList without
                                // ParentEvent set, because the parent pass after the loop has not
                                // run yet.
                                if (!evetfield.ImportXML(fieldnode, ref errdesc))
                                {
                                    return false;
                                }
                                FieldsList.Add(evetfield);
                                fieldnode = fieldnode.NextSibling;
                            }
                            // Update parent event for fields
                            for (int i = 0; i < FieldsList.Count; i++)
                                UpdateParentEvent(FieldsList[i]);

                        }
                    }

                    cnode = cnode.NextSibling;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets ParentEvent on the field and then, recursively, on each field in its Fields, so a
        /// column nested two levels deep still reaches its event; the recursion goes as deep as the
        /// XML nesting.
        /// </summary>
        private void UpdateParentEvent(AsEventField field)
        {
            field.ParentEvent = this;
            for (int i = 0; i < field.Fields.Count; i++)
                UpdateParentEvent(field.Fields[i]);
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlAttribute attrib = null;

            XmlNode node = doc.CreateElement("Event");
            XmlNode listnode = null;
            XmlNode fieldnode = null;
            int i = 0;

            // Create attributes
            attrib = doc.CreateAttribute("Name");
            node.Attributes.Append(attrib);
            attrib.Value = EventName;

            // An empty list writes no FieldList element, and ImportXML reads that back as zero
            // fields.
            if (FieldsList != null && FieldsList.Count > 0)
            {
                listnode = doc.CreateElement("FieldList");
                node.AppendChild(listnode);

                for (i = 0; i < FieldsList.Count; i++)
                {
                    fieldnode = FieldsList[i].ExportXML(doc);
                    if (fieldnode != null)
                        listnode.AppendChild(fieldnode);
                }
            }

            return node;
        }

        #endregion
    }

}
