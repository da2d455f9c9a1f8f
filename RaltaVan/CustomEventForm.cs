/*
 * Dialog that builds a custom event name as "ASECus_", an optional prefix and "_", then the typed
 * name. The result is shown in a read-only box, and OK rejects it if another event in the supplied
 * collection already has that name. Both text boxes' TextChanged handlers strip underscores and
 * outer spaces and recompose the name, so the only underscores they produce are separators. One
 * constructor opens an empty create dialog; the other splits an existing event's name back into
 * its parts. After the dialog closes, the caller reads the new or renamed event from
 * CurrentCustomEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using WAIASCustomEventLibrary;
using WAIASApplicationLibrary;
using ObbeBex;
using SOLLETIXLocalizationManager;

namespace RaltaVan
{
    public partial class CustomEventForm : Form
    {
        /// <summary>
        /// Kept and exposed through CurrentCulture only; the strings shown are looked up with
        /// CultureManager.ApplicationUICulture instead.
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// Null in create mode until OK succeeds; in edit mode it is the event passed in, which OK
        /// renames in place.
        /// </summary>
        private CustomEvent currentEvent;
        private bool isEdit;

        private CustomEventCollection availableEvents;

        public CustomEventForm(CultureInfo culture, CustomEventCollection events)
        {
            this.cultureInfo = culture;
            this.availableEvents = events;

            InitializeComponent();
            btnOk.Enabled = false;

            this.Load += CustomEventForm_Load;
        }

        /// <summary>
        /// Edit mode. A name starting with "ASECus_" is split at the first "_" after that marker,
        /// so "ASECus_Sales_Order" gives prefix "Sales" and name "Order". If there is no "_", or it
        /// comes right after the marker, the whole remainder is the name and the prefix stays
        /// empty.
        /// </summary>
        public CustomEventForm(CustomEvent cus, CultureInfo culture, CustomEventCollection events)
        {
            this.cultureInfo = culture;
            this.currentEvent = cus;
            this.isEdit = true;
            this.availableEvents = events;

            InitializeComponent();
            string cusName = cus.EventName;
            if (cusName.StartsWith("ASECus_", StringComparison.Ordinal))
            {
                string tempName = cusName.Substring(7);
                string prefix = string.Empty;
                string name = tempName;
                int index = tempName.IndexOf("_");
                if (index > 0)
                {
                    prefix = tempName.Substring(0, index);
                    name = tempName.Substring(index + 1);
                }
                // These assignments raise the TextChanged handlers, which remove underscores and
                // recompose the read-only box, so a name "B_C" taken from "ASECus_A_B_C" is shown
                // as "BC".
                this.tbEventName.Text = name;
                this.tbPrefix.Text = prefix;
            }
            else
            {
                this.tbEventName.Text = cusName;
            }
            
            
            // Written last so it overrides what the handlers composed: until the user edits a box,
            // OK submits the stored name unchanged.
            this.tbCusEventName.Text = cusName;
            this.Load += CustomEventForm_Load;
        }

        private void CustomEventForm_Load(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
        }

        private void LoadLocalizedStrings()
        {
            this.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_CustomEvent", CultureManager.ApplicationUICulture);
            this.lbPrefix.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Prefix", CultureManager.ApplicationUICulture);
            this.lbInputName.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_InputName", CultureManager.ApplicationUICulture);
            this.lbASEventName.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_ASCustomEvent", CultureManager.ApplicationUICulture);
            this.btnOk.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Ok", CultureManager.ApplicationUICulture);
            this.btnCancel.Text = StringsHelper.LoadLocalizedString("SOLLETIXInLine_Cancel", CultureManager.ApplicationUICulture);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The name comes from the composed read-only box, not the inputs. A clash shows the
        /// localized name-used message with the name filled in and keeps the dialog open. In create
        /// mode the new CustomEvent is only exposed through CurrentCustomEvent; this method does
        /// not add it to availableEvents.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            var name = this.tbCusEventName.Text.Trim();
            if (!IsEventNameValid(name))
            {
                string message = string.Format(StringsHelper.LoadLocalizedString("SOLLETIXInLine_NameUsed", CultureManager.ApplicationUICulture), name);
                string captioin = StringsHelper.LoadLocalizedString("SOLLETIXInLine_MBError", CultureManager.ApplicationUICulture);
                MessageBox.Show(this, message, captioin, MessageBoxButtons.OK);
                return;
            }

            if (!isEdit)
            {
                this.currentEvent = new CustomEvent();
            }
            this.currentEvent.EventName = name;
            this.Close();
        }

        /// <summary>
        /// In create mode currentEvent is still null, so no event is skipped.
        /// </summary>
        private bool IsEventNameValid(string name)
        {
            // Ordinal, case-sensitive match against every event in the collection but the one
            // being edited.
            if (this.availableEvents.Any(ce => ce != this.currentEvent && ce.EventName == name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both parts are trimmed, stripped of "_" and written back, then joined: prefix "Sales"
        /// and name "Order" give "ASECus_Sales_Order", and an empty prefix gives "ASECus_Order". OK
        /// is enabled only while the cleaned name part is non-empty.
        /// </summary>
        private void tbEventName_TextChanged(object sender, EventArgs e)
        {

            string prefix = this.tbPrefix.Text.Trim();
            prefix = prefix.Replace("_", "");
            this.tbPrefix.Text = prefix;

            string name = this.tbEventName.Text.Trim();
            name = name.Replace("_", "");
            this.tbEventName.Text = name;

            if (string.IsNullOrEmpty(prefix))
            {
                this.tbCusEventName.Text = "ASECus_" + name;
            }
            else
            {
                this.tbCusEventName.Text = "ASECus_" + prefix + "_" + name;
            }

            if(string.IsNullOrEmpty(name))
            {
                this.btnOk.Enabled = false;
            }
            else
            {
                this.btnOk.Enabled = true;
            }

        }

        /// <summary>
        /// Same cleanup and composition as tbEventName_TextChanged, but OK's enabled state is left
        /// alone, so it follows the name part only.
        /// </summary>
        private void tbPrefix_TextChanged(object sender, EventArgs e)
        {

            string prefix = this.tbPrefix.Text.Trim();
            prefix = prefix.Replace("_", "");
            this.tbPrefix.Text = prefix;

            string name = this.tbEventName.Text.Trim();
            name = name.Replace("_", "");
            this.tbEventName.Text = name;

            if (string.IsNullOrEmpty(prefix))
            {
                this.tbCusEventName.Text = "ASECus_" + name;
            }
            else
            {
                this.tbCusEventName.Text = "ASECus_" + prefix + "_" + name;
            }

        }

        public CultureInfo CurrentCulture
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        public CustomEvent CurrentCustomEvent
        {
            get { return currentEvent; }
            set { currentEvent = value; }
        }

        public CustomEventCollection AvailableEvents
        {
            get { return this.availableEvents; }
            // Null does not replace the field; it calls Clear on the collection held, which is the
            // caller's instance from the constructor unless replaced since.
            set
            {
                if (value == null)
                    availableEvents.Clear();
                else
                    availableEvents = value;
            }
        }


    }
}
