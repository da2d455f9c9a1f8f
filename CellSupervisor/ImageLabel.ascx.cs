/*
 * A user control that shows an image beside a text label. The host page sets the properties, and
 * OnPreRender copies them onto the child controls, so values set at any point before rendering
 * take effect.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CellSupervisor
{
    public class ImageLabel : UserControl
    {
        private string itemText;
        private string itemImageUrl;
        private bool imageVisible;
        private bool textVisible;
        private string textStyle;

        protected HtmlTable tblIL;
        protected Image imgItem;
        protected Label lblSummary;

        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; }
        }

        public string ItemImageUrl
        {
            get { return itemImageUrl; }
            set { itemImageUrl = value; }
        }

        public bool ImageVisible
        {
            get { return imageVisible; }
            set { imageVisible = value; }
        }

        public bool TextVisible
        {
            get { return textVisible; }
            set { textVisible = value; }
        }

        public string TextStyle
        {
            get { return textStyle; }
            set { textStyle = value; }
        }

        /// <summary>
        /// Both parts start visible, so a host only needs to set a flag to hide one of them.
        /// </summary>
        public ImageLabel()
        {
            imageVisible = true;
            textVisible = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            imgItem.ImageUrl = ItemImageUrl;
            imgItem.Visible = ImageVisible;
            lblSummary.Text = ItemText;
            lblSummary.Visible = TextVisible;
            // TextStyle becomes the label's CSS class and is added as given, with no check for an
            // empty value.
            lblSummary.Attributes.Add("class", TextStyle);
        }
    }
}
