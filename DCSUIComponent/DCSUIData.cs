/*
 * Holds one named data value for the UI, with its source kind, value type, value text and an
 * editable flag, and saves or restores it as a UIData element. The source kind is kept twice, as a
 * UIDataType and as short text. Each setter updates the other's backing field through a private
 * mapping method, not through its property, so neither setter calls the other. XML stores only the
 * number, and DCSUIItem writes one of these as its child element.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUIData : IXmlPresistStorage
    {
        /// <summary>
        /// Holds the enum's zero value, Unknown, until a constructor or setter changes it.
        /// </summary>
        private UIDataType _sourceType;
        private string _name = string.Empty;
        private string _strSourceType = "Unknown";

        /// <summary>
        /// SourceType stays Unknown, which matches the initial "Unknown" text, and DisplayName
        /// stays null.
        /// </summary>
        public DCSUIData()
        {
            this.Id = Guid.NewGuid();
            this.DataType = "STRING";
            this.ItemValue = string.Empty;
        }

        /// <summary>
        /// The type is set through SourceType, so StrSourceType follows it.
        /// </summary>
        public DCSUIData(string name, UIDataType type)
        {
            this.Id = Guid.NewGuid();
            this._name = name;
            this.SourceType = type;
            this.DisplayName = name;
            this.DataType = "STRING";
            this.ItemValue = string.Empty;
        }

        /// <summary>
        /// Keeps the source's Id instead of taking a new one.
        /// </summary>
        public DCSUIData(DCSUIData data)
        {
            this.Id = data.Id;
            this._name = data.Name;
            // Set through the property, so the copy's StrSourceType follows the enum.
            this.SourceType = data.SourceType;
            this.DisplayName = data.DisplayName;
            this.DataType = data.DataType;
            this.ItemValue = data.ItemValue;
            this.IsEditable = data.IsEditable;
        }

        public Guid Id { get; set; }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public UIDataType SourceType
        {
            get { return this._sourceType; }
            set
            {
                this._sourceType = value;
                this.SetStrSourceType(this._sourceType);
            }
        }

        public string DisplayName { get; set; }

        public string DataType { get; set; }

        public string ItemValue { get; set; }

        public bool IsEditable { get; set; }

        /// <summary>
        /// An unmatched text such as "Foo" sets the enum to Unknown but is kept here, so reading it
        /// back gives "Foo", not "Unknown".
        /// </summary>
        public string StrSourceType
        {
            get { return this._strSourceType; }
            set
            {
                this._strSourceType = value;
                this.SetSourceType(this._strSourceType);
            }
        }

        /// <summary>
        /// Id is required; SourceType is stored as its number and set through its property, so
        /// StrSourceType follows it.
        /// </summary>
        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            bool err = false;

            errdesc = "";
            // A bad Id returns before any other field is read.
            this.Id = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "Id"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUIData) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            // A null from GetAttribute keeps the current value.
            this.Name = ImportExportHelper.GetAttribute(node, "Name") ?? this.Name;
            this.DisplayName = ImportExportHelper.GetAttribute(node, "DisplayName") ?? this.DisplayName;
            this.DataType = ImportExportHelper.GetAttribute(node, "DataType") ?? this.DataType;
            this.ItemValue = ImportExportHelper.GetAttribute(node, "ItemValue") ?? this.ItemValue;
            this.IsEditable = ImportExportHelper.ReadBoolAttribute(node, "IsEditable", this.IsEditable);
            // The cast does not check the range: a number such as 7 is stored as is and gives
            // StrSourceType "Unknown". errdesc is checked only after the read, so SourceType is
            // already set when this returns false.
            this.SourceType = (UIDataType)ImportExportHelper.ReadIntAttribute(node, "SourceType", (int)this.SourceType, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUIData) " + errdesc;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The element is created but not attached; the caller appends the returned node.
        /// </summary>
        public XmlNode ExportXML(XmlDocument doc)
        {
            XmlNode node = doc.CreateElement("UIData");

            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            ImportExportHelper.AppendAttribute(doc, node, "Name", this.Name);
            ImportExportHelper.AppendAttribute(doc, node, "DisplayName", this.DisplayName);
            ImportExportHelper.AppendAttribute(doc, node, "DataType", this.DataType);
            ImportExportHelper.AppendAttribute(doc, node, "ItemValue", this.ItemValue);
            ImportExportHelper.AppendAttribute(doc, node, "IsEditable", ImportExportHelper.FormatBoolean(this.IsEditable));
            ImportExportHelper.AppendAttribute(doc, node, "SourceType", ImportExportHelper.FormatInt((int)this.SourceType));
            return node;
        }

        /// <summary>
        /// Writing the field rather than the StrSourceType property keeps the mapping from running
        /// back into SourceType. Each enum value has one text, and any other number maps to
        /// "Unknown".
        /// </summary>
        private void SetStrSourceType(UIDataType iType)
        {
            switch (iType)
            {
                case UIDataType.Event:
                    this._strSourceType = "Event";
                    break;
                case UIDataType.EventData:
                    this._strSourceType = "EventData";
                    break;
                case UIDataType.CONFIG_ITEM:
                    this._strSourceType = "CfgItem";
                    break;
                case UIDataType.PLC_ITEM:
                    this._strSourceType = "PlcItem";
                    break;
                default:
                    this._strSourceType = "Unknown";
                    break;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "cfgitem" gives Unknown.
        /// </summary>
        private void SetSourceType(string iType)
        {
            switch (iType)
            {
                case "Event":
                    this._sourceType = UIDataType.Event;
                    break;
                case "EventData":
                    this._sourceType = UIDataType.EventData;
                    break;
                case "CfgItem":
                    this._sourceType = UIDataType.CONFIG_ITEM;
                    break;
                case "PlcItem":
                    this._sourceType = UIDataType.PLC_ITEM;
                    break;
                default:
                    this._sourceType = UIDataType.Unknown;
                    break;
            }
        }
    }
}
