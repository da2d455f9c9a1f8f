/*
 * A user control that shows an image, a caption and a text box; the host sets the three
 * properties, and OnPreRender copies them into the child controls just before rendering.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CellSupervisor
{
    public class ImageLabelTextbox : UserControl
    {
        private string itemImageUrl;
        private string itemText;
        private string itemValue;

        protected HtmlTable tblILT;
        protected Image imgItem;
        protected Label lblSummary;
        protected TextBox txbSummary;

        public string ItemImageUrl
        {
            get { return itemImageUrl; }
            set { itemImageUrl = value; }
        }

        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; }
        }

        public string ItemValue
        {
            get { return itemValue; }
            set { itemValue = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            imgItem.ImageUrl = ItemImageUrl;
            lblSummary.Text = ItemText;
            // Each render overwrites the box text with whatever ItemValue holds at that point.
            txbSummary.Text = ItemValue;
        }
    }
}
