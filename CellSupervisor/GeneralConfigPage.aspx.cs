/*
 * Lets a signed-in user browse the configuration items of each component served by the
 * configuration WCF service and edit one value at a time. On the first load it fetches the
 * component list, fills the radio list, and binds the grid to the visible items of the selected
 * component. Each later postback (component change, edit, cancel, update, delete) ends by calling
 * BindData, which reads the selection back from the radio list and fetches the items again. The
 * service address comes from the session key ConfigManagerWCFAddress; without it every load yields
 * an empty list. Page fields are rebuilt on every request, so the state kept between requests
 * lives in the radio list, the grid's EditIndex and its data keys.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.ServiceModel;
using WelnoTec;
using RenmeVex;
using System.ComponentModel;

namespace CellSupervisor
{
    /// <summary>
    ///GeneralConfigPage class
    /// </summary>
    public class GeneralConfigPage : CSBasePage
    {
        /// <summary>
        /// Components returned by the service; filled only on the first load, because fields are
        /// not kept across requests.
        /// </summary>
        private List<RenmeVex.Component> _availableComponents = new List<RenmeVex.Component>();
        /// <summary>
        /// Name of the chosen component, which also serves as the component id passed to the
        /// service calls.
        /// </summary>
        private string _selectedComponentName = string.Empty;
        /// <summary>
        /// Visible items of the chosen component, as last loaded by BindData or RowUpdating.
        /// </summary>
        private List<ConfigData> _configItems = new List<ConfigData>();
        /// <summary>
        /// Index of the component to preselect; it starts at 0 on each request, so the first
        /// component is chosen on the first load.
        /// </summary>
        private int _activeIndex = 0;

        protected ScriptManager ScriptManager1;
        protected UpdatePanel upConfigTabs;
        protected RadioButtonList rblComponents;
        protected GridView gvConfigItems;

        /// <summary>
        /// Page_Load Event Handler:
        /// display current configuration information on the UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Added before the postback check, so the grid border is set on first loads and
            // postbacks alike.
            gvConfigItems.Attributes.Add("bordercolor", "#000");

            if (!Page.IsPostBack)
            {
                // Response.Redirect ends the request here, so a user without a name never reaches
                // the loading calls below.
                if (!IsAuthenticated()) Response.Redirect("~/Account/CustomLogin.aspx");

                // Order matters: the radio list must be filled and given a SelectedIndex before
                // BindData reads SelectedValue from it.
                LoadComponents();
                AddComponentItems(_activeIndex);
                BindData();
            }
        }

        private bool IsAuthenticated()
        {
            // A user counts as signed in whenever the identity carries a non-empty name; no other
            // check is made.
            if (string.IsNullOrEmpty(Page.User.Identity.Name))
                return false;
            return true;
        }

        private void AddComponentItems(int activeIndex)
        {
            if (_availableComponents == null)
                return;

            rblComponents.Items.Clear();
            // Each item shows the name in upper case but keeps the original name as its value, and
            // BindData and the service calls use that value.
            for (int i = 0; i < _availableComponents.Count(); i++)
            {
                var compName = _availableComponents[i].Name;
                if (i == activeIndex)
                    _selectedComponentName = compName;

                rblComponents.Items.Add(new ListItem(compName.ToUpper(), compName));
            }

            // Guarded so that an empty list gets no selection; with three components and
            // activeIndex 0, the first item is selected.
            if (_availableComponents.Count > 0)
                rblComponents.SelectedIndex = activeIndex;
        }

        private bool IsModifyAllowed()
        {
            if (Session["PrivilegeKeys"] != null)
            {
                List<string> privileges = (List<string>)Session["PrivilegeKeys"];
                // Editing is allowed only when the session holds a privilege list containing the
                // exact key edit_system_configuration; a missing list means read-only.
                return privileges.Any(k => k == "edit_system_configuration");
            }
            return false;
        }

        /// <summary>
        /// LoadComponents
        /// Load components list from DB via ConfigurationManager WCF Service
        /// </summary>
        private void LoadComponents()
        {
            // With no address in the session, the list stays empty and the page shows no
            // components.
            if (Session["ConfigManagerWCFAddress"] == null)
                return;
            var cfgMgrAddress = (String)Session["ConfigManagerWCFAddress"];

            var proxy = new ConfigServiceProxy();
            // Each service call here builds its own channel factory and channel for the address
            // and closes them afterwards; no channel is shared between methods.
            ChannelFactory<IConfigWCFService> cf = proxy.GetFactory(cfgMgrAddress);
            IConfigWCFService wcfProxy = cf.CreateChannel();
            ((ICommunicationObject)wcfProxy).Open();
            
            // A null result leaves the list as it was.
            var components = wcfProxy.GetAvailableComponentsDB();
            if (components != null)
            {
                _availableComponents.Clear();
                for (int i = 0; i < components.Count(); i++)
                {
                    _availableComponents.Add(components[i]);
                    // Matches AddComponentItems: the entry at _activeIndex becomes the chosen
                    // component.
                    if (i == _activeIndex)
                        _selectedComponentName = components[i].Name;
                }
            }
            ((ICommunicationObject)wcfProxy).Close();
            cf.Close();
        }

        private List<ConfigData> LoadConfigData(string componentId)
        {
            // An empty component id or a missing address returns an empty list without calling the
            // service, so the grid binds with no rows.
            if (string.IsNullOrEmpty(componentId) || Session["ConfigManagerWCFAddress"] == null)
                return new List<ConfigData>();

            var cfgMgrAddress = (String)Session["ConfigManagerWCFAddress"];
            var proxy = new ConfigServiceProxy();
            ChannelFactory<IConfigWCFService> cf = proxy.GetFactory(cfgMgrAddress);
            IConfigWCFService wcfProxy = cf.CreateChannel();
            ((ICommunicationObject)wcfProxy).Open();

            var configItems = wcfProxy.GetConfigForComponentDB(componentId);
            var configItemsToShow = new ConfigDataCollection();
            // Only items flagged Visible are kept, so hidden items reach neither the grid nor the
            // list that RowUpdating edits and saves.
            foreach (ConfigData item in configItems)
            {
                if (item.Visible)
                    configItemsToShow.Add(item);
            }

            ((ICommunicationObject)wcfProxy).Close();
            ((IDisposable)wcfProxy).Dispose();
            wcfProxy = null;
            return configItemsToShow;
        }

        /// <summary>
        /// Sends _configItems for _selectedComponentName to the service, then records the update in
        /// the status file, and passes the combined outcome to the callback.
        /// </summary>
        protected void SaveConfigData(Action<bool> saveDataCallBack)
        {
            if (Session["ConfigManagerWCFAddress"] == null)
                return;
            var cfgMgrAddress = (String)Session["ConfigManagerWCFAddress"];

            var proxy = new ConfigServiceProxy();
            ChannelFactory<IConfigWCFService> cf = proxy.GetFactory(cfgMgrAddress);
            IConfigWCFService wcfProxy = cf.CreateChannel();
            ((ICommunicationObject)wcfProxy).Open();

            var configData = new ConfigDataCollection();
            // A null item list skips both service calls and reports false to the callback.
            if (_configItems != null)
            {
                configData.AddRange(_configItems);
                // The status update runs only after a successful save; the callback gets false if
                // either step fails, so a save returning true followed by a status update
                // returning false gives false.
                bool isSaved = wcfProxy.CreateConfigForComponentDB(_selectedComponentName, configData);
                if (isSaved)
                {
                    // ComponentId and ComponentName both take the component name, and UpdatedOn
                    // takes local time.
                    var configStatus = new ConfigStatus()
                    {
                        ComponentId = _selectedComponentName,
                        ComponentName = _selectedComponentName.ToString(),
                        UpdatedOn = DateTime.Now
                    };
                    isSaved = wcfProxy.UpdateConfigStatusFile(configStatus, "");
                }
                saveDataCallBack(isSaved);
            }
            else
            {
                saveDataCallBack(false);
            }

            ((ICommunicationObject)wcfProxy).Close();
            ((IDisposable)wcfProxy).Dispose();
            wcfProxy = null;
        }

        /// <summary>
        /// Returns the choices offered in the edit dropdown for the item with this label; an empty
        /// list means the row is edited in a free text box.
        /// </summary>
        protected List<string> RetrieveValueOptions(String itemLabel)
        {
            List<string> results = new List<string>();

            // If labels repeat, the first match wins; an unknown label gives no options.
            var configItem = _configItems.FirstOrDefault(a => a.Label == itemLabel);
            if (configItem == null)
                return results;

            // Boolean items always offer True and False, whatever ValueOptions they carry.
            if (configItem.ValueType == "Boolean")
            {
                results.Add("True");
                results.Add("False");
                return results;
            }

            if (configItem.ValueOptions == null)
                return results;

            foreach (var valueOption in configItem.ValueOptions)
            {
                results.Add(valueOption);
            }
            return results;
        }

        #region "Datagridview event handlers"

        protected void rblComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new component is read from the posted radio list, and any open edit is dropped
            // before the grid is rebound to that component's items.
            _activeIndex = rblComponents.SelectedIndex;
            gvConfigItems.EditIndex = -1;
            BindData();
        }

        protected void gvConfigItems_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Only the row in edit mode gets its editor set up; RowState is a set of flags, so the
            // bitwise test also matches an alternating row that is being edited.
            if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
            {
                // The data keys hold the label at index 0 and the value at index 1, so the grid's
                // DataKeyNames must list them in that order.
                var strLabel = gvConfigItems.DataKeys[e.Row.RowIndex].Values[0].ToString();
                var strValue = gvConfigItems.DataKeys[e.Row.RowIndex].Values[1].ToString();

                DropDownList ddlValueOptions = (DropDownList)e.Row.FindControl("ddlValueOptions");
                TextBox tbValueOptions = (TextBox)e.Row.FindControl("tbValueOptions");

                var valueOptions = RetrieveValueOptions(strLabel);
                // When options exist, the dropdown is shown and the current value is preselected;
                // otherwise the text box is shown holding the current value.
                if (valueOptions.Count() > 0)
                {
                    ddlValueOptions.Visible = true;
                    tbValueOptions.Visible = false;
                    ddlValueOptions.DataSource = valueOptions;
                    ddlValueOptions.DataBind();
                    ddlValueOptions.SelectedValue = strValue;
                }
                else
                {
                    ddlValueOptions.Visible = false;
                    tbValueOptions.Visible = true;
                    tbValueOptions.Text = strValue;
                }
            }
        }

        protected void gvConfigItems_RowEditing(Object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex and rebinding makes RowDataBound render this row with its editor.
            gvConfigItems.EditIndex = e.NewEditIndex;
            BindData();
        }

        protected void gvConfigItems_RowCancelingEdit(System.Object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
        {
            //Reset the edit index.
            gvConfigItems.EditIndex = -1;

            //Bind data to the GridView control.
            BindData();
        }

        protected void gvConfigItems_RowUpdating(System.Object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
        {
            //Retrieve the row being edited.
            var row = gvConfigItems.Rows[e.RowIndex];

            //Retrieve controls within the row.
            var strLabel = gvConfigItems.DataKeys[e.RowIndex].Values[0].ToString();

            DropDownList ddlValueOptions = (DropDownList)gvConfigItems.Rows[e.RowIndex].FindControl("ddlValueOptions");
            TextBox tbValueOptions = (TextBox)gvConfigItems.Rows[e.RowIndex].FindControl("tbValueOptions");

            // Fields do not survive the postback, so the component is read from the radio list and
            // its items are fetched again before the edited label is matched.
            _selectedComponentName = rblComponents.SelectedValue;
            _configItems = LoadConfigData(_selectedComponentName);

            bool isSet = false;
            foreach (var item in _configItems)
            {
                if (item.Label == strLabel)
                {
                    // The new value comes from whichever editor RowDataBound made visible for this
                    // row.
                    if (ddlValueOptions != null && ddlValueOptions.Visible)
                        item.Value = ddlValueOptions.SelectedValue;
                    else if (tbValueOptions != null && tbValueOptions.Visible)
                        item.Value = tbValueOptions.Text;

                    isSet = true;
                    break;
                }
            }

            // The save runs only when a matching label was found and the user holds the edit
            // privilege; in every case BindData then reloads from the service.
            if (isSet && IsModifyAllowed())
            {
                // The callback does not look at the save result; it only rebuilds the master
                // page's navigation menu when that menu exists and is empty.
                Action<bool> saveDataCallback = isOk =>
                {
                    var objNavigationMenu = (Menu)Page.Master.FindControl("NavigationMenu");
                    if (objNavigationMenu != null && objNavigationMenu.Items.Count == 0)
                    {
                        ReBuildMenus(objNavigationMenu);
                    }
                };
                SaveConfigData(saveDataCallback);
            }

            //Reset the edit index.
            gvConfigItems.EditIndex = -1;
            //Bind data to the GridView control.
            BindData();
        }

        protected void gvConfigItems_RowDeleting(System.Object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            //Retrieve the row being edited.
            var row = gvConfigItems.Rows[e.RowIndex];

            //Retrieve controls within the row.
            var strLabel = gvConfigItems.DataKeys[e.RowIndex].Values[0].ToString();

            // Removes the item only from the list held by this request; no service call is made
            // here.
            var item = _configItems.FirstOrDefault(a => a.Label == strLabel);
            if (item != null)
            {
                _configItems.Remove(item);
            }

            //Bind data to the GridView control.
            BindData();
        }
        #endregion

        #region "Data Binding"
        //Bind data to GridView control.
        private void BindData()
        {
            // The selection is read back from the radio list, so the list must already be filled;
            // with nothing selected, SelectedValue is empty and the grid binds to no rows.
            _activeIndex = rblComponents.SelectedIndex;
            _selectedComponentName = rblComponents.SelectedValue;
            _configItems = LoadConfigData(_selectedComponentName);

            gvConfigItems.DataSource = _configItems;
            gvConfigItems.DataBind();
        }
        #endregion
    }
}
