/*
 * Layout document at the root of the saved UI. It holds identity, authorship and timestamp
 * metadata, free-text comments, an image string and an ordered list of DCSUITab objects. ImportXML
 * rebuilds all of this from a Layout element and hands each tab to DCSUITab.ImportXML. ExportXML
 * produces the matching element and hands each tab to DCSUITab.ExportXML. The copy constructor and
 * SaveAs copy the tab list shallowly, so the source and the copy share the same tab objects.
 * ImportExportHelper wraps the two XML methods for whole strings and files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DCSUIComponent
{
    public class DCSUILayout : IXmlPresistStorage
    {
        /// <summary>
        /// _name defaults to empty. _tabs is never null, because the Tabs setter empties the list
        /// on null instead of storing null.
        /// </summary>
        string _name = string.Empty;
        List<DCSUITab> _tabs = new List<DCSUITab>();

        /// <summary>
        /// A new layout gets a fresh Guid, the current OS user name as author and the local time
        /// for both timestamps.
        /// </summary>
        public DCSUILayout()
        {
            Id = Guid.NewGuid();
            Comments = string.Empty;
            CreatedBy = System.Environment.UserName;
            CreatedOn = DateTime.Now;
            UpdatedOn = DateTime.Now;
            ImageString = string.Empty;
        }
        public DCSUILayout(string name)
        {
            Id = Guid.NewGuid();
            _name = name;
            Comments = string.Empty;
            CreatedBy = System.Environment.UserName;
            CreatedOn = DateTime.Now;
            UpdatedOn = DateTime.Now;
            ImageString = string.Empty;
        }
        public DCSUILayout(Guid id, string name)
        {
            Id = id;
            _name = name;
            Comments = string.Empty;
            CreatedBy = System.Environment.UserName;
            CreatedOn = DateTime.Now;
            UpdatedOn = DateTime.Now;
            ImageString = string.Empty;
        }

        /// <summary>
        /// Copies every property from layout and keeps its Id. The tab list is a new list that
        /// holds the same tab objects, so a change to a tab shows in both layouts. A null layout
        /// leaves every property at its default, with Id set to Guid.Empty.
        /// </summary>
        public DCSUILayout(DCSUILayout layout)
        {
            if (layout != null)
            {
                Id = layout.Id;
                _name = layout.Name;
                Comments = layout.Comments;
                CreatedBy = layout.CreatedBy;
                CreatedOn = layout.CreatedOn;
                UpdatedOn = layout.UpdatedOn;
                ImageString = layout.ImageString;
                if (layout.Tabs.Count > 0)
                {
                    _tabs.AddRange(layout._tabs);
                }
            }
        }

        public Guid Id
        {
            get;
            set;
        }

        public string Comments
        {
            get;
            set;
        }

        public string CreatedBy
        {
            get;
            set;
        }

        public DateTime CreatedOn
        {
            get;
            set;
        }

        public DateTime UpdatedOn
        {
            get;
            set;
        }

        public string ImageString
        {
            get;
            set;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Assigning a list stores that very list, so the caller and the layout share it. Assigning
        /// null empties the current list in place, and anyone still holding that list sees it
        /// emptied too.
        /// </summary>
        public List<DCSUITab> Tabs
        {
            get { return _tabs; }
            set
            {
                if (value == null)
                {
                    _tabs.Clear();
                    return;
                }
                _tabs = value;
            }
        }

        /// <summary>
        /// Returns the first tab whose Id equals tabId, or null when tabId is Guid.Empty or no tab
        /// matches.
        /// </summary>
        public DCSUITab GetTab(Guid tabId)
        {
            if (tabId == Guid.Empty || Tabs == null)
            {
                return null;
            }
            return Tabs.FirstOrDefault(s => s.Id.Equals(tabId));
        }

        /// <summary>
        /// Makes a copy under a new name with a newly drawn Id, but keeps the original author and
        /// both timestamps. Tabs are shared, as in the copy constructor.
        /// </summary>
        public DCSUILayout SaveAs(string name)
        {
            var layout = new DCSUILayout(name)
            {
                Comments = this.Comments,
                CreatedBy = this.CreatedBy,
                CreatedOn = this.CreatedOn,
                UpdatedOn = this.UpdatedOn,
                ImageString = this.ImageString
            };
            if (Tabs.Count > 0)
            {
                layout.Tabs.AddRange(Tabs);
            }
            return layout;
        }

        #region IXmlPresistStorage Members

        /// <summary>
        /// Expects an element named Layout with Id, Name, CreatedOn and UpdatedOn attributes;
        /// CreatedBy is optional and becomes empty when absent. On failure, errdesc explains why
        /// and false is returned, but fields already assigned stay changed. The tabs are cleared
        /// first, Name is set before the Id is checked, and tabs read before a failing one remain.
        /// </summary>
        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            System.Xml.XmlAttribute attr = null;
            System.Xml.XmlNode child = null;
            System.Xml.XmlNode subchild = null;

            bool id = false;
            bool name = false;
            bool createdOn = false;
            bool updatedOn = false;

            DCSUITab tab = null;

            string id_str = "";
            string name_str = "";
            string createdOn_str = "";
            string updatedOn_str = "";
            string createdBy_str = "";

            bool err = false;

            errdesc = "";

            _tabs.Clear();

            if (node.Name != "Layout")
            {
                errdesc = "(DCSUILayout) Invalid node type : " + node.Name;
                return false;
            }

            // import attributes
            if (node.Attributes != null)
            {
                for (int k = 0; k < node.Attributes.Count; k++)
                {
                    attr = node.Attributes[k];
                    if (attr.Name == "Id") { id = true; id_str = attr.Value; }
                    if (attr.Name == "Name") { name = true; name_str = attr.Value; }
                    if (attr.Name == "CreatedBy") { createdBy_str = attr.Value; }
                    if (attr.Name == "CreatedOn") { createdOn = true; createdOn_str = attr.Value; }
                    if (attr.Name == "UpdatedOn") { updatedOn = true; updatedOn_str = attr.Value; }
                }
            }
            if (id == false)
            {
                errdesc = "(DCSUILayout) Id attribute not found : " + node.Name;
                return false;
            }
            if (name == false)
            {
                errdesc = "(DCSUILayout) Name attribute not found : " + node.Name;
                return false;
            }
            if (createdOn == false)
            {
                errdesc = "(DCSUILayout) CreatedOn attribute not found : " + node.Name;
                return false;
            }
            if (updatedOn == false)
            {
                errdesc = "(DCSUILayout) UpdatedOn attribute not found : " + node.Name;
                return false;
            }

            // convert load attributes into object attribute
            Name = name_str;
            // Id must parse as a Guid. A bad value leaves Id as Guid.Empty and stops the import.
            Id = ImportExportHelper.ConvertToGuid(id_str, ref err);
            if (err == true)
            {
                errdesc = "(DCSUILayout) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            this.CreatedBy = createdBy_str;
            this.CreatedOn = ImportExportHelper.ConverToDateTime(createdOn_str, ref err);
            if (err == true)
            {
                errdesc = "(DCSUILayout) Bad / invalid value for CreatedOn : " + node.Name;
                return false;
            }
            this.UpdatedOn = ImportExportHelper.ConverToDateTime(updatedOn_str, ref err);
            if (err == true)
            {
                errdesc = "(DCSUILayout) Bad / invalid value for UpdatedOn : " + node.Name;
                return false;
            }
            // import all child nodes
            if (node.ChildNodes == null) { return true; }
            if (node.ChildNodes.Count < 1) { return true; }

            // Children are walked through sibling links. Comments and Image replace the matching
            // text, TabList supplies the tabs, and any other element name is ignored. A missing
            // Comments or Image child leaves the current value as it was.
            child = node.ChildNodes[0];
            while (child != null)
            {
                // import Comment child
                if (child.Name == "Comments")
                {
                    Comments = child.InnerText;
                }
                // import image child
                if (child.Name == "Image")
                {
                    ImageString = child.InnerText;
                }

                // import TabList child
                if (child.Name == "TabList")
                {
                    if (child.ChildNodes != null)
                    {
                        if (child.ChildNodes.Count > 0)
                        {
                            subchild = child.ChildNodes[0];
                            while (subchild != null)
                            {
                                // Each child of TabList is read as one tab. The first tab that
                                // fails ends the whole import, with errdesc filled by the tab.
                                tab = new DCSUITab();
                                if (tab.ImportXML(subchild, ref errdesc) == false) { return false; }  // errdesc will be loaded
                                _tabs.Add(tab);

                                subchild = subchild.NextSibling;
                            }
                        }
                    }
                }

                child = child.NextSibling;
            }

            return true;
        }

        /// <summary>
        /// Builds the element in doc without attaching it, so the caller must append it. Attributes
        /// are written in the order Id, Name, CreatedBy, CreatedOn, UpdatedOn, with dates formatted
        /// by ImportExportHelper.FormatDateTime.
        /// </summary>
        public System.Xml.XmlNode ExportXML(System.Xml.XmlDocument doc)
        {
            System.Xml.XmlAttribute attr = null;
            System.Xml.XmlNode node = null;
            System.Xml.XmlNode child = null;
            System.Xml.XmlNode subchild = null;

            // create Layout node with attributes
            node = doc.CreateElement("Layout");

            attr = doc.CreateAttribute("Id");
            node.Attributes.Append(attr);
            attr.Value = ImportExportHelper.FormatGuid(this.Id);

            attr = doc.CreateAttribute("Name");
            node.Attributes.Append(attr);
            attr.Value = this.Name;

            attr = doc.CreateAttribute("CreatedBy");
            node.Attributes.Append(attr);
            attr.Value = this.CreatedBy;

            attr = doc.CreateAttribute("CreatedOn");
            node.Attributes.Append(attr);
            attr.Value = ImportExportHelper.FormatDateTime(this.CreatedOn);

            attr = doc.CreateAttribute("UpdatedOn");
            node.Attributes.Append(attr);
            attr.Value = ImportExportHelper.FormatDateTime(this.UpdatedOn);

            // create Image node
            child = doc.CreateElement("Image");
            node.AppendChild(child);
            child.InnerText = this.ImageString;

            // create Comments node
            child = doc.CreateElement("Comments");
            node.AppendChild(child);
            child.InnerText = this.Comments;

            // create & update Tab List node
            if (Tabs.Count > 0) 
            {
                // TabList is written only when there are tabs. On import, a missing TabList just
                // leaves the list empty, so both forms read back the same.
                child = doc.CreateElement("TabList");
                node.AppendChild(child);

                for (int i = 0; i < Tabs.Count; i++)
                {
                    subchild = Tabs[i].ExportXML(doc);
                    // A tab whose export returns null is left out of the list.
                    if (subchild != null) 
                    { 
                        child.AppendChild(subchild);
                    }
                }
            }

            return node;
        }

        #endregion
    }
}
