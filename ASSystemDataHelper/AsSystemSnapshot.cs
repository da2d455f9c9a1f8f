/*
 * Bundles a snapshot of events, PLC items and component names, and converts it to and from a
 * <SystemSnapshot> element with optional EventList, PlcList and ComponentList children. ImportXML
 * clears all three lists, then passes each Event and PlcItem element to AsEvent.ImportXML and
 * AsPlcItem.ImportXML. It reads component names from the text of Component elements. ExportXML
 * writes the same layout but leaves out any empty list. ImportXML treats a missing list as empty,
 * so a missing section and an empty one read back alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ASSystemDataHelper
{
    public class AsSystemSnapshot : IXmlPresistStorage
    {

        private List<AsEvent> _events = new List<AsEvent>();
        public List<AsEvent> Events
        {
            get { return _events; }
            // Assigning null clears the current list instead of storing null, so the getter never
            // returns null. A non-null list is stored by reference, so later changes made through
            // either reference show up in both.
            set
            {
                if (value == null)
                {
                    _events.Clear();
                    return;
                }
                _events = value;
            }
        }

        private List<AsPlcItem> _plcItems = new List<AsPlcItem>();
        public List<AsPlcItem> PlcItems
        {
            get { return _plcItems; }
            set
            {
                if (value == null)
                {
                    _plcItems.Clear();
                    return;
                }
                _plcItems = value;
            }
        }

        private List<String> _components = new List<String>();
        public List<String> Components
        {
            get { return _components; }
            set
            {
                if (value == null)
                {
                    _components.Clear();
                    return;
                }
                _components = value;
            }
        }

        #region "IXmlPresistSotrage implementation"

        public bool ImportXML(XmlNode node, ref String errdesc)
        {
            XmlNode elist = null;
            XmlNode enode = null;

            String str = "";

            AsEvent evt = null;
            AsPlcItem plc = null;

            errdesc = "";
            // The lists are cleared before the root name is checked, so even a rejected node
            // leaves the snapshot empty. On a later failure, the lists keep whatever items were
            // read before it.
            Components.Clear();
            PlcItems.Clear();
            Events.Clear();

            if (node.Name != "SystemSnapshot")
            {
                errdesc = "(AsSystemSnapshot) Invalid node type : " + node.Name;
                return false;
            }

            if (node.ChildNodes == null)
                return true;

            if (node.ChildNodes.Count < 1)
                return true;

            elist = node.ChildNodes[0];
            while (elist != null)
            {
                // Each child is tested against all three list names; any other child element is
                // ignored, and a repeated list element adds to the same list.
                if (elist.Name == "EventList")
                {
                    if (elist.ChildNodes != null && elist.ChildNodes.Count > 0)
                    {
                        enode = elist.ChildNodes[0];
                        while (enode != null)
                        {
                            evt = new AsEvent();
                            // Every child of EventList must be an Event element that imports
                            // cleanly; the first failure returns false with the errdesc set by
                            // AsEvent.
                            if (!evt.ImportXML(enode, ref errdesc))
                            {
                                return false;
                            }
                            Events.Add(evt);
                            enode = enode.NextSibling;
                        }
                    }
                }

                if (elist.Name == "PlcList")
                {
                    if (elist.ChildNodes != null && elist.ChildNodes.Count > 0)
                    {
                        enode = elist.ChildNodes[0];
                        while (enode != null)
                        {
                            plc = new AsPlcItem();
                            if (!plc.ImportXML(enode, ref errdesc))
                            {
                                return false;
                            }
                            PlcItems.Add(plc);
                            enode = enode.NextSibling;
                        }
                    }
                }

                if (elist.Name == "ComponentList")
                {
                    if (elist.ChildNodes != null && elist.ChildNodes.Count > 0)
                    {
                        enode = elist.ChildNodes[0];
                        while (enode != null)
                        {
                            // Component text is stored untrimmed, but a whitespace-only entry is
                            // dropped; children with other names are passed over here rather than
                            // failing the import.
                            if (enode.Name == "Component")
                            {
                                str = enode.InnerText;
                                if (str.Trim() != "")
                                {
                                    Components.Add(str);
                                }
                            }
                            enode = enode.NextSibling;
                        }
                    }
                }

                elist = elist.NextSibling;
            }

            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            // Builds the element without attaching it to the document; ImportExportHelper appends
            // it as the document root.
            XmlNode node = doc.CreateElement("SystemSnapshot");
            XmlNode elist = null;
            XmlNode enode = null;

            int i;

            // Export events
            if (Events != null && Events.Count > 0)
            {
                elist = doc.CreateElement("EventList");
                node.AppendChild(elist);

                for (i = 0; i < Events.Count; i++)
                {
                    enode = Events[i].ExportXML(doc);
                    if (enode != null)
                        elist.AppendChild(enode);
                }
            }

            // Export PLC items
            if (PlcItems != null && PlcItems.Count > 0)
            {
                // Sections are written in the order events, PLC items, components; ImportXML does
                // not depend on that order.
                elist = doc.CreateElement("PlcList");
                node.AppendChild(elist);

                for (i = 0; i < PlcItems.Count; i++)
                {
                    enode = PlcItems[i].ExportXML(doc);
                    if (enode != null)
                        elist.AppendChild(enode);
                }
            }

            if (Components != null && Components.Count > 0)
            {
                elist = doc.CreateElement("ComponentList");
                node.AppendChild(elist);

                for (i = 0; i < Components.Count; i++)
                {
                    // Uses the same whitespace rule as ImportXML, so blank names are not written
                    // and the list read back can be shorter than Components.
                    if (Components[i].Trim() != "")
                    {
                        enode = doc.CreateElement("Component");
                        enode.InnerText = Components[i];
                        elist.AppendChild(enode);
                    }
                }
            }

            return node;
        }

        #endregion
    }
}
