namespace CellSupervisor
{
    public partial class GroupConfigPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanelGroup;

        protected global::System.Web.UI.WebControls.Button btnAddGroup;

        protected global::System.Web.UI.WebControls.Label lbMessage;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.ListBox listBoxGroups;

        protected global::System.Web.UI.WebControls.Label lbDestination;

        protected global::System.Web.UI.WebControls.GridView gvDestinations;

        protected global::System.Web.UI.WebControls.Button btnEditGroup;

        protected global::System.Web.UI.WebControls.Button btnRemoveGroup;

        protected global::AjaxControlToolkit.ConfirmButtonExtender ConfirmButtonExtender1;
    }
}
