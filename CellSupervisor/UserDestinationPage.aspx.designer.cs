namespace CellSupervisor
{
    public partial class UserDestinationPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanelUser;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator NReq;
        protected global::AjaxControlToolkit.ValidatorCalloutExtender NReqE;
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::System.Web.UI.WebControls.Label lbUserName;
        protected global::System.Web.UI.WebControls.TextBox tbUserName;
        protected global::System.Web.UI.WebControls.CheckBox chxActive;
        protected global::System.Web.UI.WebControls.Label lbEmai;
        protected global::System.Web.UI.WebControls.TextBox tbEmail;
        protected global::System.Web.UI.WebControls.Button btnAddEmail;
        protected global::System.Web.UI.WebControls.Label lbSMS;
        protected global::System.Web.UI.WebControls.TextBox tbSMS;
        protected global::System.Web.UI.WebControls.Button btnAddSMS;
        protected global::System.Web.UI.WebControls.Label lbDestDetails;
        protected global::System.Web.UI.WebControls.GridView gvAddresses;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
