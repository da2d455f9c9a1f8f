namespace CellSupervisor
{
    public partial class PLCDestinationPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanelPLC;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator NReq;
        protected global::AjaxControlToolkit.ValidatorCalloutExtender NReqE;
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::System.Web.UI.WebControls.Label lbName;
        protected global::System.Web.UI.WebControls.TextBox tbName;
        protected global::System.Web.UI.WebControls.CheckBox chxActive;
        protected global::System.Web.UI.WebControls.Button btnCopyName;
        protected global::System.Web.UI.WebControls.Label lbAvailablePLCs;
        protected global::System.Web.UI.WebControls.ListBox listBoxPLCs;
        protected global::System.Web.UI.WebControls.RadioButtonList rbtnOn;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
