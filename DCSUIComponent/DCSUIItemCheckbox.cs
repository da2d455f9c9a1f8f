/*
 * Checkbox item of the UI component model. It adds a Guid Id and an on/off Status to DCSUIItem and
 * reads and writes them as XML attributes through DCSUIItem's protected overrides, under the
 * element name ItemCheckBox. ImportExportHelper.CreateItem builds one of these when it meets that
 * element name.
 */
using System;
using System.Linq;

namespace DCSUIComponent
{
    public class DCSUIItemCheckbox : DCSUIItem
    {
        #region Constructors / Destructors

        // default constructor
        public DCSUIItemCheckbox()
        {
            Status = false;
            Id = Guid.NewGuid();
            IsEditable = true;
        }

        // copy constructor 
        public DCSUIItemCheckbox(DCSUIItem item)
            : base(item)
        {
            Status = false;
            Id = Guid.NewGuid();
            IsEditable = true;
        }

        /// <summary>
        /// Same as the copy constructor, except that the initial Status is given.
        /// </summary>
        public DCSUIItemCheckbox(DCSUIItem item, bool status)
            : base(item)
        {
            Status = status;
            Id = Guid.NewGuid();
            IsEditable = true;
        }

        #endregion

        public Guid Id
        {
            get;
            set;
        }

        public bool Status
        {
            get;
            set;
        }

        #region Xml Utilty functions

        /// <summary>
        /// Must match the name ImportExportHelper.CreateItem tests for, or saved checkboxes cannot
        /// be read back.
        /// </summary>
        protected override string GetXmlTagName()
        {
            return "ItemCheckBox";
        }

        /// <summary>
        /// Id is required and must parse as a Guid; a bad value still sets Id to Guid.Empty before
        /// false is returned. Status is optional: absent, empty or any text other than true in any
        /// letter case gives false. Attribute names are matched case-sensitively.
        /// </summary>
        protected override bool ImportXmlExtension(System.Xml.XmlNode node, ref string errdesc)
        {
            System.Xml.XmlAttribute attr = null;

            bool id = false;
            string id_str = "";

            string status_str = "";

            bool err = false;

            // import attributes
            for (int k = 0; k < node.Attributes.Count; k++)
            {
                attr = node.Attributes[k];
                if (attr.Name == "Id")
                {
                    id = true;
                    id_str = attr.Value;
                }
                if (attr.Name == "Status")
                {
                    status_str = attr.Value;
                }
            }
            if (id == false)
            {
                errdesc = "(DCSUIItemCheckbox) Id attribute not found : " + node.Name;
                return false;
            }
            this.Id = ImportExportHelper.ConvertToGuid(id_str, ref err);
            if (err == true)
            {
                errdesc = "(DCSUIItemCheckbox) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            this.Status = ImportExportHelper.ConvertToBool(status_str, ref err);
            return true;
        }

        /// <summary>
        /// Id is written as 32 hex digits and Status as True or False, and the import reads both
        /// forms back.
        /// </summary>
        protected override void ExportXmlExtension(System.Xml.XmlDocument doc, System.Xml.XmlNode node)
        {
            // properties as attributes
            System.Xml.XmlAttribute attr = null;

            attr = doc.CreateAttribute("Id");
            attr.Value = ImportExportHelper.FormatGuid(this.Id);
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute("Status");
            attr.Value = ImportExportHelper.FormatBoolean(this.Status);
            node.Attributes.Append(attr);
        }
        #endregion 
    }
}
