/*
 * Dialog for adding or editing one element under a custom event, or under a custom object when one
 * is given; that object's name then fills the read-only parent box instead of the event's. The
 * user types a name and picks a data type from a fixed list. In create mode the type "Custom
 * Object List" yields a CustomObject and any other type an EventElement. OK checks the name
 * against the sibling elements, then builds or updates the element, which the caller reads from
 * CurrentElement. An element already of type "Custom Object List" keeps that type when edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using WAIASCustomEventLibrary;
using WAIASApplicationLibrary;
using ObbeBex;
using SOLLETIXLocalizationManager;

namespace RaltaVan
{
    public partial class EventDataForm : Form
    {
        private CustomEvent parentEvent;
        private CustomObject parentObject;
        private EventElement currentElement;
        private CultureInfo cultureInfo;
        private bool isEdit;
        
        /// <summary>
        /// Bound as the combo's DataSource; LoadDataTypes clears and refills it.
        /// </summary>
        private BindingList<string> dataTypes = new BindingList<string>();

        /// <summary>
        /// Create mode. When obj is null, cus must be non-null because its EventName fills the
        /// parent box. OK starts disabled until tbElementName_TextChanged sees a non-blank name.
        /// </summary>
        public EventDataForm(CustomEvent cus, CustomObject obj, CultureInfo culture)
        {
            cultureInfo = culture;
            parentEvent = cus;
            parentObject = obj;

            InitializeComponent();

            LoadLocalizedStrings();

            if (parentObject != null)
            {
                this.tbParentName.Text = parentObject.ElementName;
            }
            else
            {
                this.tbParentName.Text = parentEvent.EventName;
            }

            this.btnOk.Enabled = false;

            LoadDataTypes();
        }

        /// <summary>
        /// Edit mode. For a "Custom Object List" element the combo is disabled and never filled, so
        /// its type cannot change. Otherwise the list is loaded before the element's type is
        /// assigned to the combo's Text, so that value can match an entry. Setting the name raises
        /// tbElementName_TextChanged, which enables OK for a non-blank name.
        /// </summary>
        public EventDataForm(EventElement el, CustomEvent cus, CustomObject obj, CultureInfo culture)
        {
            currentElement = el;
            cultureInfo = culture;
            parentEvent = cus;
            parentObject = obj;
            isEdit = true;

            InitializeComponent();

            LoadLocalizedStrings();

            if (parentObject != null)
            {
                this.tbParentName.Text = parentObject.ElementName;
            }
            else
            {
                this.tbParentName.Text = parentEvent.EventName;
            }

            if(currentElement.DataType == "Custom Object List")
            {
                this.cbxDataType.Enabled = false;
            }
            else
            {
                LoadDataTypes();
            }
            
            this.tbElementName.Text = el.ElementName;
            this.cbxDataType.Text = el.DataType;
            
        }

        private void LoadLocalizedStrings()
        {
            this.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_EventData", CultureManager.ApplicationUICulture);
            this.lbParent.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Parent", CultureManager.ApplicationUICulture);
            this.gbEventData.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_EventData", CultureManager.ApplicationUICulture);
            this.lbElement.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_ElementName", CultureManager.ApplicationUICulture);
            this.lbDataType.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_DataType", CultureManager.ApplicationUICulture);
            this.btnOk.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Ok", CultureManager.ApplicationUICulture);
            this.btnCancel.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Cancel", CultureManager.ApplicationUICulture);
        }

        /// <summary>
        /// Clearing first keeps a repeat call from duplicating entries. The last entry, "Custom
        /// Object List", is the marker string the constructor and OK compare with ==, so it must be
        /// spelled identically wherever it is tested.
        /// </summary>
        private void LoadDataTypes()
        {
            this.dataTypes.Clear();

            this.dataTypes.Add("bool");
            this.dataTypes.Add("byte");
            this.dataTypes.Add("char");
            this.dataTypes.Add("DateTime");
            this.dataTypes.Add("double");
            this.dataTypes.Add("float");
            this.dataTypes.Add("int");
            this.dataTypes.Add("long");
            this.dataTypes.Add("sbyte");
            this.dataTypes.Add("short");
            this.dataTypes.Add("string");
            this.dataTypes.Add("uint");
            this.dataTypes.Add("ulong");
            this.dataTypes.Add("ushort");
            this.dataTypes.Add("Custom Object List");

            this.cbxDataType.DataSource = dataTypes;
        }

        /// <summary>
        /// Only closes the dialog: in create mode CurrentElement stays null, and in edit mode it
        /// still returns the unchanged element passed in.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A used name shows the localized message and keeps the dialog open. Edit mode renames the
        /// passed element in place and copies the combo's type onto it, except for a "Custom Object
        /// List" element, whose type is left as it was. In create mode the new element receives
        /// both parent references through its constructor.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = tbElementName.Text.Trim();

            if (!IsElementNameValid(name))
            {
                string message = string.Format(StringsHelper.LoadLocalizedString("SOLLETIXInLine_NameUsed", CultureManager.ApplicationUICulture), name);
                string captioin = StringsHelper.LoadLocalizedString("SOLLETIXInLine_MBError", CultureManager.ApplicationUICulture);
                MessageBox.Show(this, message, captioin, MessageBoxButtons.OK);
                return;
            }

            var dataType = cbxDataType.Text.Trim();
            if(!isEdit)
            {
                if(dataType == "Custom Object List")
                {
                    currentElement = new CustomObject(name, parentEvent, parentObject);
                }
                else
                {
                    currentElement = new EventElement(name, dataType, parentEvent, parentObject);
                }
            }
            else
            {
                currentElement.ElementName = name;
                if(currentElement.DataType != "Custom Object List")
                {
                    currentElement.DataType = dataType;
                }
            }
            this.Close();
        }

        /// <summary>
        /// Names need only be unique among siblings: the object's elements when nested, otherwise
        /// the event's top-level elements, leaving out the element being edited. The match is
        /// ordinal and case-sensitive. With no parent at all it returns false, so OK shows the
        /// name-used message and the dialog stays open.
        /// </summary>
        private bool IsElementNameValid(string name)
        {
            EventElementCollection ees = null;
            if (parentObject != null)
            {
                ees = this.parentObject.CustomElements;
                if(ees.Any(ee => ee != currentElement && ee.ElementName == name))
                {
                    return false;
                }
                return true;
            }
            else if (parentEvent != null)
            {
                ees = this.parentEvent.EventElements;
                if (ees.Any(ee => ee != currentElement && ee.ElementName == name))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Underscores and inner spaces are kept here; only an empty or whitespace-only name
        /// disables OK, and OK trims the name before checking it.
        /// </summary>
        private void tbElementName_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbElementName.Text.Trim()))
            {
                btnOk.Enabled = false;
            }
            else
            {
                btnOk.Enabled = true;
            }
        }
        
        public CultureInfo CurrentCulture
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        /// <summary>
        /// Null until OK succeeds in create mode; in edit mode it is the same instance the caller
        /// passed in.
        /// </summary>
        public EventElement CurrentElement
        {
            get { return currentElement; }
            set { currentElement = value; }
        }

    }
}
