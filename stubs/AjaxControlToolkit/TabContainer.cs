// Stand-in for AjaxControlToolkit's TabContainer/TabPanel (no registry serves the toolkit): the tabs'
// headers render as links that show one panel and hide the others in the browser; the shown tab's index
// goes back with each postback in a hidden field, so ActiveTabIndex survives postbacks.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false), PersistChildren(true)]
    public class TabContainer : WebControl, INamingContainer
    {
        private readonly TabPanelCollection tabs;
        private int activeTabIndex = -1;

        public TabContainer() : base(HtmlTextWriterTag.Div)
        {
            tabs = new TabPanelCollection(this);
        }

        public TabPanelCollection Tabs
        {
            get { return tabs; }
        }

        public int ActiveTabIndex
        {
            get
            {
                if (activeTabIndex < 0 && Page != null && Page.IsPostBack)
                {
                    int posted;
                    activeTabIndex = int.TryParse(Page.Request.Form[HiddenFieldName], out posted) ? posted : 0;
                }
                return activeTabIndex < 0 ? 0 : activeTabIndex;
            }
            set { activeTabIndex = value; }
        }

        private string HiddenFieldName
        {
            get { return UniqueID + "$ActiveTabIndex"; }
        }

        /// <summary>
        /// Children that are not TabPanels, such as literal text or other controls, are silently
        /// dropped here, whereas the toolkit's TabContainer throws an HttpException for any child
        /// that is neither a TabPanel nor literal text.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            TabPanel panel = obj as TabPanel;
            if (panel != null)
            {
                tabs.Add(panel);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int active = Math.Min(ActiveTabIndex, tabs.Count - 1);
            string headerId = ClientID + "_header", bodyId = ClientID + "_body", fieldId = ClientID + "_ActiveTabIndex";
            writer.Write("<div id=\"" + headerId + "\" class=\"ajax__tab_header\">");
            for (int i = 0; i < tabs.Count; i++)
            {
                string script = "var h=document.getElementById('" + headerId + "').children,b=document.getElementById('" + bodyId + "').children;"
                    + "for(var j=0;j<b.length;j++){b[j].style.display=j==" + i + "?'':'none';h[j].className=j==" + i + "?'ajax__tab_tab ajax__tab_active':'ajax__tab_tab';}"
                    + "document.getElementById('" + fieldId + "').value='" + i + "';return false;";
                writer.Write("<a href=\"#\" class=\"" + (i == active ? "ajax__tab_tab ajax__tab_active" : "ajax__tab_tab") + "\" onclick=\"" + script + "\">"
                    + HttpUtility.HtmlEncode(tabs[i].HeaderText) + "</a>");
            }
            writer.Write("</div>");
            writer.Write("<input type=\"hidden\" id=\"" + fieldId + "\" name=\"" + HiddenFieldName + "\" value=\"" + Math.Max(active, 0) + "\" />");
            writer.Write("<div id=\"" + bodyId + "\" class=\"ajax__tab_body\">");
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].Style["display"] = i == active ? "" : "none";
                tabs[i].RenderControl(writer);
            }
            writer.Write("</div>");
        }
    }

    public class TabPanelCollection
    {
        private readonly TabContainer owner;
        private readonly List<TabPanel> panels = new List<TabPanel>();

        internal TabPanelCollection(TabContainer owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return panels.Count; }
        }

        public TabPanel this[int index]
        {
            get { return panels[index]; }
        }

        public void Add(TabPanel panel)
        {
            panels.Add(panel);
            owner.Controls.Add(panel);
        }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class TabPanel : WebControl
    {
        public TabPanel() : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? string.Empty; }
            set { ViewState["HeaderText"] = value; }
        }
    }
}
