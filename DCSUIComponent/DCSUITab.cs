/*
 * Holds one tab of the UI with its items, frames and labels, and saves or restores the whole tab
 * as a Tab XML element. Export writes the tab's attributes, then ItemList, FrameList and LabelList
 * children, each holding one element per entry in list order. Import clears the three lists and
 * reads them back from the same paths. Items point back to their tab through Tab, while frames and
 * labels refer to a tab only by TabId.
 */
namespace DCSUIComponent
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Xml;

    public class DCSUITab : IXmlPresistStorage
    {
        private string _name = string.Empty;
        /// <summary>
        /// The three lists start empty, and the setters never make them null.
        /// </summary>
        private List<DCSUIItem> _items = new List<DCSUIItem>();
        private List<DCSUIFrame> _frames = new List<DCSUIFrame>();
        private List<DCSUILabel> _labels = new List<DCSUILabel>();

        public DCSUITab()
        {
            this.Id = Guid.NewGuid();
            this.Visible = true;
        }

        public DCSUITab(Guid id, string name)
        {
            this.Id = id;
            this._name = name;
            this.Visible = true;
        }

        /// <summary>
        /// Each list is new, but its entries are the same objects as the source's, and the copied
        /// items' Tab still points at the source tab. A null source leaves Id as Guid.Empty and
        /// Visible false.
        /// </summary>
        public DCSUITab(DCSUITab tab)
        {
            if (tab != null)
            {
                this.Id = tab.Id;
                this._name = tab.Name;
                this.Visible = tab.Visible;
                this.TabIndex = tab.TabIndex;
                this.DisplayName = tab.DisplayName;
                if (tab.Items.Count > 0)
                {
                    this._items.AddRange(tab._items);
                }
                if (tab.Frames.Count > 0)
                {
                    this._frames.AddRange(tab._frames);
                }
                if (tab.Labels.Count > 0)
                {
                    this._labels.AddRange(tab._labels);
                }
            }
        }

        public Guid Id { get; set; }

        public string DisplayName { get; set; }

        public bool Visible { get; set; }

        public int TabIndex { get; set; }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public List<DCSUIItem> Items
        {
            get { return this._items; }
            // Null empties the current list in place. Any other list is taken as is, not copied,
            // so the caller's later changes to it show in this tab.
            set
            {
                if (value == null)
                {
                    this._items.Clear();
                }
                else
                {
                    this._items = value;
                }
            }
        }

        public List<DCSUIFrame> Frames
        {
            get { return this._frames; }
            set
            {
                if (value == null)
                {
                    this._frames.Clear();
                }
                else
                {
                    this._frames = value;
                }
            }
        }

        public List<DCSUILabel> Labels
        {
            get { return this._labels; }
            set
            {
                if (value == null)
                {
                    this._labels.Clear();
                }
                else
                {
                    this._labels = value;
                }
            }
        }

        /// <summary>
        /// Returns null for Guid.Empty, and otherwise the first item with that ItemId, or null when
        /// none matches.
        /// </summary>
        public DCSUIItem GetItem(Guid itemId)
        {
            if (itemId == Guid.Empty || this.Items == null)
            {
                return null;
            }
            return this.Items.FirstOrDefault(s => s.ItemId.Equals(itemId));
        }

        /// <summary>
        /// Id and Name are required. Items are made by ImportExportHelper.CreateItem from their
        /// element names and get this tab as their Tab; the first entry that fails aborts the import.
        /// </summary>
        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            bool err = false;
            DCSUIItem item = null;
            DCSUIFrame frame = null;
            DCSUILabel label = null;

            errdesc = "";
            // Clearing comes before every check, so even a rejected node leaves the tab with no
            // entries, and a failure partway keeps only the entries read before it.
            this._items.Clear();
            this._frames.Clear();
            this._labels.Clear();
            if (node.Name != "Tab")
            {
                errdesc = "(DCSUITab) Invalid node type : " + node.Name;
                return false;
            }
            this.Id = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "Id"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUITab) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            // Assigned before the check, so a missing Name leaves _name null.
            this._name = ImportExportHelper.GetAttribute(node, "Name");
            if (this._name == null)
            {
                errdesc = "(DCSUITab) Name attribute not found : " + node.Name;
                return false;
            }
            this.DisplayName = ImportExportHelper.GetAttribute(node, "DisplayName") ?? this.DisplayName;
            this.Visible = ImportExportHelper.ReadBoolAttribute(node, "Visible", this.Visible);
            this.TabIndex = ImportExportHelper.ReadIntAttribute(node, "TabIndex", this.TabIndex, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUITab) " + errdesc;
                return false;
            }
            foreach (XmlNode child in node.SelectNodes("ItemList/*"))
            {
                item = ImportExportHelper.CreateItem(child, ref errdesc);
                if (item == null) { return false; }
                item.Tab = this;
                this._items.Add(item);
            }
            // Only Frame children of FrameList are read, and other element names there are
            // skipped. A missing FrameList gives no frames, not an error.
            foreach (XmlNode child in node.SelectNodes("FrameList/Frame"))
            {
                frame = new DCSUIFrame();
                if (frame.ImportXML(child, ref errdesc) == false) { return false; }
                this._frames.Add(frame);
            }
            foreach (XmlNode child in node.SelectNodes("LabelList/Label"))
            {
                label = new DCSUILabel();
                if (label.ImportXML(child, ref errdesc) == false) { return false; }
                this._labels.Add(label);
            }
            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlNode node = doc.CreateElement("Tab");
            XmlNode child = null;

            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            // Name is the one attribute besides Id that import requires.
            ImportExportHelper.AppendAttribute(doc, node, "Name", this._name);
            ImportExportHelper.AppendAttribute(doc, node, "DisplayName", this.DisplayName);
            ImportExportHelper.AppendAttribute(doc, node, "Visible", ImportExportHelper.FormatBoolean(this.Visible));
            ImportExportHelper.AppendAttribute(doc, node, "TabIndex", ImportExportHelper.FormatInt(this.TabIndex));

            // The list elements are written even when empty, so an exported tab always has all
            // three.
            child = node.AppendChild(doc.CreateElement("ItemList"));
            foreach (DCSUIItem item in this._items)
            {
                child.AppendChild(item.ExportXML(doc));
            }
            child = node.AppendChild(doc.CreateElement("FrameList"));
            foreach (DCSUIFrame frame in this._frames)
            {
                child.AppendChild(frame.ExportXML(doc));
            }
            child = node.AppendChild(doc.CreateElement("LabelList"));
            foreach (DCSUILabel label in this._labels)
            {
                child.AppendChild(label.ExportXML(doc));
            }
            return node;
        }
    }
}
