/*
 * A user control that pairs a label with a text box; the host sets the texts and optional CSS
 * classes, and OnPreRender copies them into the child controls before rendering.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CellSupervisor
{
    public class LabelTextbox : UserControl
    {
        private string itemLabel;
        private string itemText;
        private string labelStyle;
        private string textboxStyle;

        protected HtmlTable tblUCLT;
        protected Label lblDisplay;
        protected TextBox txbSummary;

        public string ItemLabel
        {
            get { return itemLabel; }
            set { itemLabel = value; }
        }

        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; }
        }

        public string LabelStyle
        {
            get { return labelStyle; }
            set { labelStyle = value; }
        }

        public string TextboxStyle
        {
            get { return textboxStyle; }
            set { textboxStyle = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            lblDisplay.Text = ItemLabel;
            txbSummary.Text = ItemText;
            // Wrapping is switched on again at each render.
            txbSummary.Wrap = true;

            // A CSS class is added only when a style is given, so an empty style adds no class
            // attribute.
            if (!string.IsNullOrEmpty(LabelStyle))
                lblDisplay.Attributes.Add("class", LabelStyle);

            if (!string.IsNullOrEmpty(TextboxStyle))
                txbSummary.Attributes.Add("class", TextboxStyle);
        }
    }
}
