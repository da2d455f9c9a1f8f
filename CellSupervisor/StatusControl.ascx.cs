/*
 * A user control that shows a name beside three images; the host sets the text and three image
 * URLs, and OnPreRender copies each one onto its child control before rendering.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CellSupervisor
{
    public class StatusControl : UserControl
    {
        private string itemText;
        private string itemImageUrl1;
        private string itemImageUrl2;
        private string itemImageUrl3;

        protected HtmlTable tblUCSC;
        protected Label lblName;
        protected Image imgItem1;
        protected Image imgItem2;
        protected Image imgItem3;

        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; }
        }

        public string ItemImageUrl1
        {
            get { return itemImageUrl1; }
            set { itemImageUrl1 = value; }
        }

        public string ItemImageUrl2
        {
            get { return itemImageUrl2; }
            set { itemImageUrl2 = value; }
        }
        public string ItemImageUrl3
        {
            get { return itemImageUrl3; }
            set { itemImageUrl3 = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            lblName.Text = ItemText;
            // Each URL goes to one image, in order; a URL that was never set is assigned as null.
            imgItem1.ImageUrl = ItemImageUrl1;
            imgItem2.ImageUrl = ItemImageUrl2;
            imgItem3.ImageUrl = ItemImageUrl3;
        }
    }
}
