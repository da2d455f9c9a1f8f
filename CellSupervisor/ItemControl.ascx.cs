/*
 * A user control with two label and text box pairs. The host sets the texts, an ID for the first
 * box and AllowModify, and OnPreRender applies them just before rendering. The AllowModify flag
 * switches only the first box between editable and read-only.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;

namespace CellSupervisor
{
    public class ItemControl : UserControl
    {
        private string itemLabel1;
        private string itemLabel2;
        private string itemText1;
        private string itemText2;
        private string itemText1ID;

        protected HtmlTable tblUCIC;
        protected Label lblItem1;
        protected Label lblItem2;
        protected TextBox txbItem1;
        protected TextBox txbItem2;

        /// <summary>
        /// Defaults to false, so the first box is read-only unless the host allows editing.
        /// </summary>
        public bool AllowModify { get; set; }

        public string ItemLabel1
        {
            get { return itemLabel1; }
            set { itemLabel1 = value; }
        }

        public string ItemLabel2
        {
            get { return itemLabel2; }
            set { itemLabel2 = value; }
        }

        public string ItemText1
        {
            get { return itemText1; }
            set { itemText1 = value; }
        }

        public string ItemText2
        {
            get { return itemText2; }
            set { itemText2 = value; }
        }

        public string ItemText1ID
        {
            get { return itemText1ID; }
            set { itemText1ID = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            lblItem1.Text = ItemLabel1;
            lblItem2.Text = ItemLabel2;
            txbItem1.Text = ItemText1;
            txbItem2.Text = ItemText2;
            // The first box's ID is replaced at render time, which changes the name under which
            // its value is posted back.
            txbItem1.ID = ItemText1ID;

            // Editable boxes get a white background and read-only ones light gray, so the color
            // shows the state.
            if (AllowModify)
            {
                txbItem1.ReadOnly = false;
                txbItem1.BackColor = Color.White;
            }
            else
            {
                txbItem1.ReadOnly = true;
                txbItem1.BackColor = Color.LightGray;
            }        
        }
    }
}
