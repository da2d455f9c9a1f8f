namespace CellSupervisor
{
    public partial class DestinationPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanelDestination;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator NReq;

        protected global::AjaxControlToolkit.ValidatorCalloutExtender NReqE;

        protected global::System.Web.UI.WebControls.Localize lbChangePassword;

        protected global::System.Web.UI.WebControls.Label destNameLabel;

        protected global::System.Web.UI.WebControls.TextBox destName;

        protected global::System.Web.UI.WebControls.Label destTypeLabel;

        protected global::System.Web.UI.WebControls.RadioButtonList rbtnDestType;

        protected global::System.Web.UI.WebControls.Label emailLabel;

        protected global::System.Web.UI.WebControls.TextBox email;

        protected global::System.Web.UI.WebControls.DropDownList dpPLCs;

        protected global::System.Web.UI.WebControls.RadioButtonList rbtnOn;

        protected global::System.Web.UI.WebControls.Label lbMessage;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
