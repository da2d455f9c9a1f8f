/*
 * Builds a details page of tabs from the tab, section, group and item configuration, and refreshes
 * it on two timers. On first load, an authenticated user gets one tab per configured tab their
 * session privilege keys allow, filled with LED indicators and labelled text boxes whose captions
 * come from a WCF localization service. Timer1 reads fresh item values from the WCF service at the
 * address held in Session, then rebuilds the tabs if the container is empty and refreshes the tab
 * update panel. Timer2 reads the connection table, colours four fixed component indicators and
 * lists any other connected components in a placeholder. Session carries the service address,
 * language code, privilege keys and the LED blink state between requests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WAIASEventBusFoundation;
using MelsaNix;

namespace CellSupervisor
{
    public partial class DetailsPage : CSBasePage
    {
        /// <summary>
        /// Tab configuration the page renders and refreshes. It starts empty on every request and
        /// is filled by LoadData, either on first load or from UpdateCSItemsStatus when a tick
        /// finds it empty.
        /// </summary>
        private CSTabCollection _availableTabs = new CSTabCollection();
        /// <summary>
        /// Per-item blink toggle, keyed by item description. It is loaded from Session and written
        /// back there whenever it changes, because page fields do not survive between requests.
        /// </summary>
        private Dictionary<string, bool> _ledOnBlinkingRecords = new Dictionary<string, bool>();
        /// <summary>
        /// Component IDs from the latest connection table. GetComponents fills it and both
        /// component-status methods read it, so it must be filled first within a Timer2 tick.
        /// </summary>
        private List<string> _availableComponents = new List<string>();
        private ASEMessageFieldCollection _availableEvents = new ASEMessageFieldCollection();

        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the initial request checks the login and builds the tabs here. Timer postbacks
            // take their own path through the tick handlers.
            if (!Page.IsPostBack)
            {

                if (!IsAuthenticated())
                {
                    // The one-argument Redirect ends the response, so LoadData and CreateTabs
                    // never run for an anonymous user.
                    Response.Redirect("~/Account/CustomLogin.aspx");
                }

                if (LoadData())
                {
                    // The first load always opens with the first built tab active.
                    CreateTabs(0);
                }
            }

        }

        /// <summary>
        /// An empty or missing identity name counts as not logged in. Nothing else about the
        /// principal is checked.
        /// </summary>
        private bool IsAuthenticated()
        {
            if (String.IsNullOrEmpty(this.Page.User.Identity.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Points _availableTabs at the configured tab collection. Item values written later by
        /// UpdateCSItemsStatus land on the items of that returned collection. The method also
        /// restores the blink state saved in Session. It always returns true, so the caller's check
        /// never skips tab creation.
        /// </summary>
        private bool LoadData()
        {
            _availableTabs.Clear();

            _availableTabs = CSUIConfig.Current.AvailableTabs;

            if (Session["LedOnBlinkingRecords"] != null)
            {
                _ledOnBlinkingRecords.Clear();

                _ledOnBlinkingRecords = (Dictionary<string, bool>)Session["LedOnBlinkingRecords"];
            }

            return true;
        }

        /// <summary>
        /// Adds one TabPanel per permitted tab, then tries to select activeIndex. Each panel holds
        /// a container with an optional header label, one panel per section and an optional footer
        /// label.
        /// </summary>
        private void CreateTabs(int activeIndex)
        {
            // Once the container holds any tabs, nothing is rebuilt and activeIndex is not
            // applied. A null configuration also builds nothing.
            if (_availableTabs == null || csTabContainer.Tabs.Count > 0)
            {
                return;
            }

            List<string> privilegeKeys = null;
            if (Session["PrivilegeKeys"] != null)
            {
                privilegeKeys = (List<string>)Session["PrivilegeKeys"];
            }

            // Without privilege keys in Session, no tab is built at all.
            if (privilegeKeys == null)
            {
                return;
            }

            foreach (CSTab tab in _availableTabs)
            {
                // A tab is shown only when it is non-null, marked visible, and its PrivilegeKey
                // exactly equals one of the session keys.
                if (tab != null && tab.Visible && privilegeKeys.Any(k => k == tab.PrivilegeKey))
                {
                    // Spaces become underscores for the control ID. For example, a tab named "Main
                    // View" gets the ID "tab_Main_View".
                    string strTab = tab.TabName.Replace(" ", "_");
                    AjaxControlToolkit.TabPanel tabObj = new AjaxControlToolkit.TabPanel();
                    tabObj.ID = "tab_" + strTab;

                    // set the tab header text according to the selected language
                    string tabHeader = GetLocalizedTab(tab.Id);
                    // An empty localized text means there is no entry for the session language, or
                    // no service address. The configured tab name is then used.
                    if (String.IsNullOrEmpty(tabHeader))
                    {
                        tabObj.HeaderText = tab.TabName;
                    }
                    else
                    {
                        tabObj.HeaderText = tabHeader;
                    }

                    tabObj.Visible = true;
                    tabObj.Attributes.Add("class", "tab-page");

                    Control container = new Control();

                    #region Config Header

                    // The tab's SectionHorizontal flag picks the layout for every section in the
                    // tab. PopulateSection also uses it to pick the group styles.
                    bool isSectionVertical = !tab.SectionHorizontal;

                    if (!String.IsNullOrEmpty(tab.Header))
                    {
                        Label labelTabHeader = new Label();
                        labelTabHeader.Text = tab.Header;

                        labelTabHeader.Attributes.Add("class", "tab-header");
                        container.Controls.Add(labelTabHeader);
                    }

                    #endregion

                    #region Config Sections

                    CSSectionCollection sections = tab.Sections;
                    foreach (CSSection section in sections)
                    {
                        Panel pnlSection = new Panel();
                        // Section panels are identified by their configured name, so two sections
                        // with the same name in one tab get the same control ID.
                        pnlSection.ID = "section_" + section.SectionName;
                        pnlSection.ScrollBars = ScrollBars.Auto;

                        // Create all controls in a section
                        PopulateSection(section, pnlSection, isSectionVertical);

                        container.Controls.Add(pnlSection);
                    }

                    #endregion

                    #region Config footer

                    if (!String.IsNullOrEmpty(tab.Footer))
                    {
                        Label labelTabFooter = new Label();
                        labelTabFooter.Text = tab.Footer;

                        labelTabFooter.Attributes.Add("class", "tab-footer");
                        container.Controls.Add(labelTabFooter);
                    }

                    #endregion

                    tabObj.Controls.Add(container);

                    this.csTabContainer.Tabs.Add(tabObj);
                }
            }

            // Privileges can hide tabs, so the index is checked against the tabs built, not the
            // tabs configured.
            if (csTabContainer.Tabs.Count > activeIndex)
            {
                csTabContainer.ActiveTabIndex = activeIndex;
            }
        }

        /// <summary>
        /// Gives the section panel its layout class and a name label, then one styled panel per
        /// group, each filled by PopulateGroup. A null section or panel adds nothing.
        /// </summary>
        private void PopulateSection(CSSection section, Panel pnlSection, bool isSectionVertical)
        {
            if (section == null || pnlSection == null)
            {
                return;
            }

            string strStyle = isSectionVertical ? "section-vertical" : "section-horizontal";
            pnlSection.Attributes.Add("class", strStyle);

            Label name = new Label();
            // Like the tab header, the label falls back to the configured section name when the
            // localization lookup returns empty.
            string sectionName = GetLocalizedSection(section.Id);
            if (String.IsNullOrEmpty(sectionName))
            {
                name.Text = section.SectionName;
            }
            else
            {
                name.Text = sectionName;
            }

            name.Attributes.Add("class", "section-name");
            pnlSection.Controls.Add(name);

            // Inside the section panel, a number of group panels are created

            int columnCount = section.ColumnCount;

            CSGroupCollection groups = section.Groups; // get groups in the section
            foreach (CSGroup group in groups)
            {
                Panel pnlGroup = new Panel();
                pnlGroup.ID = "group_" + group.GroupName;

                pnlGroup.ScrollBars = ScrollBars.None;
                string strGroupStyle = String.Empty;
                // Any non-LED item makes the whole group a boxed group. Otherwise the section's
                // orientation and column count choose the LED grid style.
                if (HasTextboxInGroup(group))
                {
                    strGroupStyle = "group-box";
                }
                else if (!isSectionVertical)
                {
                    // In a horizontal section, more than two columns selects the three-column
                    // style. For example, ColumnCount 3 gives group-led-c3-horizontal, and 2 or
                    // fewer gives the c2 style.
                    strGroupStyle = columnCount > 2 ? "group-led-c3-horizontal" : "group-led-c2-horizontal";
                }
                else
                {
                    // In a vertical section, more than four columns selects the six-column style.
                    // For example, ColumnCount 5 gives group-led-c6-vertical, and 4 gives
                    // group-led-c4-vertical.
                    strGroupStyle = columnCount > 4 ? "group-led-c6-vertical" : "group-led-c4-vertical";
                }

                pnlGroup.Attributes.Add("class", strGroupStyle);

                // The section's column count is passed down so text box widths can be compared
                // against it.
                PopulateGroup(group, pnlGroup, columnCount);

                pnlSection.Controls.Add(pnlGroup);
            }
        }

        /// <summary>
        /// Adds an optional localized title, then for each item: spacer entries before it, the item
        /// control itself, and spacer entries after it. Items whose Category is "Led" become
        /// ImageLabels; every other item becomes a LabelTextbox.
        /// </summary>
        private void PopulateGroup(CSGroup group, Panel pnlGroup, int columnCount)
        {
            if (group == null || pnlGroup == null)
            {
                return;
            }

            // The title label is only created when the group has a configured Title, even if a
            // localized title exists.
            if (!String.IsNullOrEmpty(group.Title))
            {
                Label groupTitle = new Label();
                string strTitle = GetLocalizedGroup(group.Id);
                if (String.IsNullOrEmpty(strTitle))
                {
                    groupTitle.Text = group.Title;
                }
                else
                {
                    groupTitle.Text = strTitle;
                }

                groupTitle.Attributes.Add("class", "group-title");
                pnlGroup.Controls.Add(groupTitle);
            }

            foreach (CSItem item in group.Items)
            {
                // Each item opens its own WCF channel for this lookup. Building a page therefore
                // makes one service round trip per tab, section, group and item.
                string strItemDescription = GetLocalizedItem(item.Id); // For description localization

                if (item.Header > 0)
                {
                    // Header adds that many spacer ImageLabels before the item. Each has its image
                    // hidden and only the fixed text visible in the details-dummyLabel style. A
                    // value of zero or less adds none.
                    for (int j = 0; j < item.Header; j++)
                    {
                        ImageLabel ucSpaceHeader = (ImageLabel)this.LoadControl("~/Controls/ImageLabel.ascx");
                        ucSpaceHeader.ItemText = "Dummy";
                        ucSpaceHeader.ItemImageUrl = "~/Images/GrayCircle16.png";
                        ucSpaceHeader.ImageVisible = false;
                        ucSpaceHeader.TextVisible = true;
                        ucSpaceHeader.TextStyle = "details-dummyLabel";
                        pnlGroup.Controls.Add(ucSpaceHeader);
                    }
                }

                if (item.Category == "Led")
                {
                    // Category "Led" is taken to mean the item is a CSItemLed. The direct cast
                    // throws if it is any other type.
                    CSItemLed led = (CSItemLed)item;

                    ImageLabel ucItem = (ImageLabel)this.LoadControl("~/Controls/ImageLabel.ascx");
                    if (String.IsNullOrEmpty(strItemDescription))
                    {
                        ucItem.ItemText = item.ItemDescription;
                    }
                    else
                    {
                        ucItem.ItemText = strItemDescription;
                    }

                    // Only YES, TRUE or ON, in any case, counts as lit. Any other value, including
                    // null or empty, shows the off colour.
                    if (!GetBoolean(item.ItemValue))
                    {
                        ucItem.ItemImageUrl = GetImageURL(led.OffColorCode);
                    }
                    else
                    {
                        ucItem.ItemImageUrl = GetImageURL(led.OnColorCode);

                        // A blinking LED flips its image visibility on every render. A missing
                        // record reads as false, so the first render shows the image and stores
                        // true, the next hides it and stores false, and so on.
                        if (led.BlinkingInOnStatus)
                        {
                            bool lastStatus = false;
                            // The record is keyed by the configured description rather than the
                            // localized text or item ID, so items sharing a description share one
                            // toggle.
                            _ledOnBlinkingRecords.TryGetValue(item.ItemDescription, out lastStatus);

                            if (lastStatus)
                            {
                                ucItem.ImageVisible = false;
                            }
                            else
                            {
                                ucItem.ImageVisible = true;
                            }

                            _ledOnBlinkingRecords[item.ItemDescription] = !lastStatus;

                            // The updated dictionary is stored back in Session so the next tick's
                            // LoadData or field state sees the flipped value.
                            Session["LedOnBlinkingRecords"] = _ledOnBlinkingRecords;
                        }
                    }

                    pnlGroup.Controls.Add(ucItem);
                }
                else
                {
                    LabelTextbox ucItem = (LabelTextbox)this.LoadControl("~/Controls/LabelTextbox.ascx");
                    if (String.IsNullOrEmpty(strItemDescription))
                    {
                        ucItem.ItemLabel = item.ItemDescription;
                    }
                    else
                    {
                        ucItem.ItemLabel = strItemDescription;
                    }

                    // The raw item value is shown as text. No formatting by item.Type is applied
                    // here.
                    ucItem.ItemText = item.ItemValue;

                    // Non-LED items that are not CSItemTextbox keep the single-row full-width
                    // style.
                    string strTextBoxStyle = "details-box-r1";
                    CSItemTextbox textbox = item as CSItemTextbox;
                    if (textbox != null)
                    {
                        if (textbox.Height > 1)
                        {
                            // Height above 1 picks a two-row style, and a width narrower than the
                            // section's columns picks the partial variant. For example, Height 2,
                            // Width 1 and ColumnCount 2 give details-box-r2-partial.
                            strTextBoxStyle = textbox.Width < columnCount ? "details-box-r2-partial" : "details-box-r2";
                        }
                        else
                        {
                            // For example, Height 1, Width 1 and ColumnCount 3 give
                            // details-box-r1-partial, while Width 3 gives details-box-r1.
                            strTextBoxStyle = textbox.Width < columnCount ? "details-box-r1-partial" : "details-box-r1";
                        }
                    }

                    ucItem.LabelStyle = "details-ucLabelAlignRight";
                    ucItem.TextboxStyle = strTextBoxStyle;

                    pnlGroup.Controls.Add(ucItem);
                }

                if (item.Footer > 0)
                {
                    // Footer mirrors Header: that many hidden-image spacer labels are added after
                    // the item.
                    for (int j = 0; j < item.Footer; j++)
                    {
                        ImageLabel ucSpaceFooter = (ImageLabel)this.LoadControl("~/Controls/ImageLabel.ascx");
                        ucSpaceFooter.ItemText = "Dummy";
                        ucSpaceFooter.ItemImageUrl = "~/Images/GrayCircle16.png";
                        ucSpaceFooter.ImageVisible = false;
                        ucSpaceFooter.TextVisible = true;
                        ucSpaceFooter.TextStyle = "details-dummyLabel";
                        pnlGroup.Controls.Add(ucSpaceFooter);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a colour name to a circle icon URL. Both the plain name and the "Color [Name]" form
        /// are accepted, and matching is case-sensitive.
        /// </summary>
        private string GetImageURL(string colorCode)
        {
            switch (colorCode)
            {
                case "Green":
                case "Color [Green]":
                    return "~/Images/GreenCircle16.png";
                case "Orange":
                case "Color [Orange]":
                    return "~/Images/OrangeCircle16.png";
                case "Red":
                case "Color [Red]":
                    return "~/Images/RedCircle16.png";
                case "Yellow":
                case "Color [Yellow]":
                    return "~/Images/YellowCircle16.png";
                case "Gray":
                case "Color [Gray]":
                    return "~/Images/GrayCircle16.png";
            }

            // Any unrecognized code, including null or empty, falls back to the gray icon.
            return "~/Images/GrayCircle16.png";
        }

        /// <summary>
        /// Returns true as soon as one item's Category is anything other than "Led". A null group
        /// or a group with no items gives false.
        /// </summary>
        private bool HasTextboxInGroup(CSGroup group)
        {
            if (group == null)
            {
                return false;
            }

            foreach (CSItem item in group.Items)
            {
                if (item.Category != "Led")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Upper-cases the value and accepts only YES, TRUE and ON as true. For example, "on"
        /// becomes "ON" and gives true, while "1" or "enabled" give false.
        /// </summary>
        private bool GetBoolean(string strValue)
        {
            bool bRtn = false;
            if (String.IsNullOrEmpty(strValue))
            {
                return bRtn;
            }

            string strNew = strValue.ToUpper();

            switch (strNew)
            {
                case "YES":
                case "TRUE":
                case "ON":
                    bRtn = true;
                    break;
                case "NO":
                case "FALSE":
                case "OFF":
                    bRtn = false;
                    break;

                default:
                    bRtn = false;
                    break;
            }

            return bRtn;
        }

        /// <summary>
        /// Refresh cycle for the tabs: open a channel to the session's service address, copy
        /// current values into the configured items, rebuild the tabs keeping the active index,
        /// then push the update panel.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                // Without a service address in Session, the tick does nothing and the tab panel is
                // not refreshed.
                return;
            }

            string wcfAddress = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            var factory = proxy.GetFactory(wcfAddress);
            var caller = factory.CreateChannel();

            ((IClientChannel)caller).Open();

            int selectedTabIndex = 0;
            if (caller != null)
            {
                // The active index is captured so that, if CreateTabs builds the tabs again, the
                // user stays on the same tab where it still exists.
                selectedTabIndex = csTabContainer.ActiveTabIndex;

                UpdateCSItemsStatus(caller);
            }

            ((IClientChannel)caller).Close();
            // The channel and its factory are closed before CreateTabs runs, because the
            // localization lookups it triggers open their own channels.
            factory.Close();

            CreateTabs(selectedTabIndex);

            upTabs.Update();
        }

        /// <summary>
        /// Refresh cycle for component status. GetComponents must run first because both later
        /// steps read the list it fills.
        /// </summary>
        protected void Timer2_Tick(object sender, EventArgs e)
        {
            GetComponents();
            UpdateASComponentsStatus();

            CreateAdditionalComponents();

            upComponents.Update();
        }

        /// <summary>
        /// Walks the same privilege-filtered tabs that CreateTabs shows and overwrites each item's
        /// ItemValue and Type from the service. Items with no match on the service keep their
        /// previous values.
        /// </summary>
        private void UpdateCSItemsStatus(ICellSupervisorWCFService service)
        {
            if (_availableTabs.Count < 1)
            {
                // A new request starts with an empty field, so the configuration is loaded here
                // before it can be updated.
                LoadData();
            }

            List<string> privilegeKeys = null;
            if (Session["PrivilegeKeys"] != null)
            {
                privilegeKeys = (List<string>)Session["PrivilegeKeys"];
            }

            // Without privilege keys, no values are fetched, matching CreateTabs, which then
            // builds no tabs.
            if (privilegeKeys == null)
            {
                return;
            }

            foreach (CSTab tab in _availableTabs)
            {
                if (tab != null && tab.Visible && privilegeKeys.Any(k => k == tab.PrivilegeKey))
                {
                    foreach (CSSection section in tab.Sections)
                    {
                        foreach (CSGroup group in section.Groups)
                        {
                            foreach (CSItem item in group.Items)
                            {
                                string uniqueName = item.FieldName;

                                // Items from the PLC source are matched by name against the full
                                // PLC status list. All other items are looked up one at a time as
                                // event fields by their FieldName.
                                if (item.SourceType == "PLC")
                                {
                                    // The PLC status list is requested again for every PLC item,
                                    // so a tab with many PLC items makes one full-list call per
                                    // item.
                                    ASEPLCStatusCollection plcStatus = service.GetPLCStatus();
                                    if (plcStatus != null && plcStatus.Count > 0)
                                    {
                                        // The first status whose Name equals the item's FieldName
                                        // wins, and the comparison is case-sensitive.
                                        ASEPLCStatus status = plcStatus.FirstOrDefault(rec => (rec.Name == uniqueName));
                                        if (status != null)
                                        {
                                            item.ItemValue = status.Value;
                                            item.Type = status.ValueType;
                                        }
                                    }
                                }
                                else
                                {
                                    ASEMessageField eventField = service.GetEventItem(uniqueName);
                                    if (eventField != null)
                                    {
                                        item.ItemValue = eventField.Value;
                                        item.Type = eventField.ValueDataType;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the item's text for the session language, or empty when there is no service
        /// address or no matching entry. The callers then fall back to the configured text.
        /// </summary>
        private string GetLocalizedItem(Guid itemId)
        {
            string strLocalized = string.Empty;
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return string.Empty;
            }

            string wcfAddress = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            var factory = proxy.GetFactory(wcfAddress);
            var caller = factory.CreateChannel();

            ((IClientChannel)caller).Open();

            if (caller != null)
            {
                // The language defaults to en-US when the session has none set.
                string languageCode = "en-US";
                if (Session["LanguageCode"] != null)
                {
                    languageCode = (string)Session["LanguageCode"];
                }

                Dictionary<string, string> localizedItems = caller.GetLocalizedItem(itemId);

                foreach (KeyValuePair<string, string> pair in localizedItems)
                {
                    // Language codes are compared case-insensitively. An entry with an empty value
                    // is skipped, so it still falls back to the configured text.
                    if (pair.Key.ToLower() == languageCode.ToLower() && !string.IsNullOrEmpty(pair.Value))
                    {
                        strLocalized = pair.Value;
                        break;
                    }
                }
            }

            ((IClientChannel)caller).Close();
            factory.Close();

            return strLocalized;
        }

        /// <summary>
        /// Same lookup as GetLocalizedItem but against the service's tab translations. It opens and
        /// closes its own channel per call.
        /// </summary>
        private string GetLocalizedTab(Guid id)
        {
            string strLocalized = string.Empty;
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return string.Empty;
            }

            string wcfAddress = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            var factory = proxy.GetFactory(wcfAddress);
            var caller = factory.CreateChannel();

            ((IClientChannel)caller).Open();

            if (caller != null)
            {
                string languageCode = "en-US";
                if (Session["LanguageCode"] != null)
                {
                    languageCode = (string)Session["LanguageCode"];
                }

                Dictionary<string, string> localizedItems = caller.GetLocalizedTab(id);

                foreach (KeyValuePair<string, string> pair in localizedItems)
                {
                    if (pair.Key.ToLower() == languageCode.ToLower() && !string.IsNullOrEmpty(pair.Value))
                    {
                        strLocalized = pair.Value;
                        break;
                    }
                }
            }

            ((IClientChannel)caller).Close();
            factory.Close();

            return strLocalized;
        }

        /// <summary>
        /// Same lookup as GetLocalizedItem but against the section translations, used for the
        /// section name label.
        /// </summary>
        private string GetLocalizedSection(Guid id)
        {
            string strLocalized = string.Empty;
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return string.Empty;
            }

            string wcfAddress = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            var factory = proxy.GetFactory(wcfAddress);
            var caller = factory.CreateChannel();

            ((IClientChannel)caller).Open();

            if (caller != null)
            {
                string languageCode = "en-US";
                if (Session["LanguageCode"] != null)
                {
                    languageCode = (string)Session["LanguageCode"];
                }

                Dictionary<string, string> localizedItems = caller.GetLocalizedSection(id);

                foreach (KeyValuePair<string, string> pair in localizedItems)
                {
                    if (pair.Key.ToLower() == languageCode.ToLower() && !string.IsNullOrEmpty(pair.Value))
                    {
                        strLocalized = pair.Value;
                        break;
                    }
                }
            }

            ((IClientChannel)caller).Close();
            factory.Close();

            return strLocalized;
        }

        /// <summary>
        /// Same lookup as GetLocalizedItem but against the group translations, used only when the
        /// group has a configured title.
        /// </summary>
        private string GetLocalizedGroup(Guid id)
        {
            string strLocalized = string.Empty;
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return string.Empty;
            }

            string wcfAddress = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            var factory = proxy.GetFactory(wcfAddress);
            var caller = factory.CreateChannel();

            ((IClientChannel)caller).Open();

            if (caller != null)
            {
                string languageCode = "en-US";
                if (Session["LanguageCode"] != null)
                {
                    languageCode = (string)Session["LanguageCode"];
                }

                Dictionary<string, string> localizedItems = caller.GetLocalizedGroup(id);

                foreach (KeyValuePair<string, string> pair in localizedItems)
                {
                    if (pair.Key.ToLower() == languageCode.ToLower() && !string.IsNullOrEmpty(pair.Value))
                    {
                        strLocalized = pair.Value;
                        break;
                    }
                }
            }

            ((IClientChannel)caller).Close();
            factory.Close();

            return strLocalized;
        }

        /// <summary>
        /// Fills _availableComponents with the ID of every non-null connection entry. A null
        /// response leaves the list as it stood, which at the start of a request is empty.
        /// </summary>
        private void GetComponents()
        {
            ASESys_ConnectionTableResponse connections = ConnectionHelper.GetConnectionResponse();
            if (connections == null)
            {
                return;
            }

            _availableComponents.Clear();

            foreach (ASConnectionEntry con in connections.Connections)
            {
                if (con != null)
                {
                    _availableComponents.Add(con.ID);
                }
            }
        }

        /// <summary>
        /// Sets each of the four fixed indicators to green when its ID appears in the component
        /// list, compared case-insensitively, and to gray otherwise. An empty list therefore turns
        /// all four gray.
        /// </summary>
        private void UpdateASComponentsStatus()
        {
            bool bCellSuperivsor = false;
            bool bConfigMgr = false;
            bool bPLCMgr = false;
            bool bNotMgr = false;

            foreach (string strComp in _availableComponents)
            {
                if (strComp.ToUpper() == "CELLSUPERVISOR")
                {
                    bCellSuperivsor = true;
                }
                else if (strComp.ToUpper() == "OPTIONSMANAGER")
                {
                    bConfigMgr = true;
                }
                else if (strComp.ToUpper() == "PLCMANAGER")
                {
                    bPLCMgr = true;
                }
                else if (strComp.ToUpper() == "NOTIFICATIONMANAGER")
                {
                    bNotMgr = true;
                }
            }

            if (bCellSuperivsor)
            {
                ilCellSupervisor.ItemImageUrl = GetImageURL("Green");
            }
            else
            {
                ilCellSupervisor.ItemImageUrl = GetImageURL("Gray");
            }

            if (bConfigMgr)
            {
                ilConfigMgr.ItemImageUrl = GetImageURL("Green");
            }
            else
            {
                ilConfigMgr.ItemImageUrl = GetImageURL("Gray");
            }

            if (bPLCMgr)
            {
                ilPLCMgr.ItemImageUrl = GetImageURL("Green");
            }
            else
            {
                ilPLCMgr.ItemImageUrl = GetImageURL("Gray");
            }

            if (bNotMgr)
            {
                ilNotMgr.ItemImageUrl = GetImageURL("Green");
            }
            else
            {
                ilNotMgr.ItemImageUrl = GetImageURL("Gray");
            }
        }

        /// <summary>
        /// Lists every connected component other than the four with fixed indicators as a green
        /// ImageLabel in the placeholder. The placeholder is cleared first so repeated ticks do not
        /// duplicate entries.
        /// </summary>
        private void CreateAdditionalComponents()
        {
            if (_availableComponents.Count < 1)
            {
                // With no components, the method returns before clearing, so the placeholder is
                // left as it was.
                return;
            }

            phAdditionalComponents.Controls.Clear();

            foreach (string strComponent in _availableComponents)
            {
                if (String.IsNullOrEmpty(strComponent))
                {
                    continue;
                }

                // These four IDs already have dedicated indicators, so they are skipped here. Null
                // or empty IDs are skipped above.
                switch (strComponent.ToUpper())
                {
                    case "CELLSUPERVISOR":
                    case "OPTIONSMANAGER":
                    case "PLCMANAGER":
                    case "NOTIFICATIONMANAGER":
                        break;

                    default:
                        {
                            ImageLabel ucAdditionalComponent = (ImageLabel)this.LoadControl("~/Controls/ImageLabel.ascx");
                            ucAdditionalComponent.ItemText = strComponent;
                            ucAdditionalComponent.ItemImageUrl = GetImageURL("Green");

                            phAdditionalComponents.Controls.Add(ucAdditionalComponent);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps an event name's first seven characters to a sender label, with a case-sensitive
        /// comparison. For example, "ASEPlc_Alarm" has the prefix "ASEPlc_" and gives "PLC
        /// Manager". Names shorter than seven characters, or with an unknown prefix, give
        /// "Unknown".
        /// </summary>
        private string GetEventSender(string eventName)
        {
            string eventSender = "Unknown";

            if (String.IsNullOrEmpty(eventName) || eventName.Length < 7)
            {
                return eventSender;
            }

            string prefix = eventName.Substring(0, 7);
            switch (prefix)
            {
                case "ASECsp_":
                    eventSender = "Cell Supervisor";
                    break;

                case "ASEPlc_":
                    eventSender = "PLC Manager";
                    break;

                case "ASESqn_":
                    eventSender = "Sequence Manager";
                    break;

                case "ASEMea_":
                    eventSender = "Measurement Manager";
                    break;

                case "ASENot_":
                    eventSender = "Notification Manager";
                    break;

                case "ASECfg_":
                    eventSender = "Configuration Manager";
                    break;
            }

            return eventSender;
        }

    }
}
