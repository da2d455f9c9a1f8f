namespace CellSupervisor
{
    public partial class DestinationConfigPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanelDest;

        protected global::System.Web.UI.WebControls.Label lbMessage;

        protected global::System.Web.UI.WebControls.Label lbDestType;

        protected global::System.Web.UI.WebControls.RadioButtonList rbtnDestType;

        protected global::System.Web.UI.WebControls.Button btnAddDestination;

        protected global::System.Web.UI.WebControls.Label lbAllDest;

        protected global::System.Web.UI.WebControls.ListBox listBoxDestinations;

        protected global::System.Web.UI.WebControls.Label lbDestDetails;

        protected global::System.Web.UI.WebControls.ListBox listBoxDestDetails;

        protected global::System.Web.UI.WebControls.Button btnEditDestination;

        protected global::System.Web.UI.WebControls.Button btnRemoveDestination;

        protected global::AjaxControlToolkit.ConfirmButtonExtender ConfirmButtonExtender1;
    }
}
