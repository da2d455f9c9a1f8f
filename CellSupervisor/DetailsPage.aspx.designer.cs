namespace CellSupervisor
{
    public partial class DetailsPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.Timer Timer1;

        protected global::System.Web.UI.Timer Timer2;

        protected global::System.Web.UI.UpdatePanel upTabs;

        protected global::AjaxControlToolkit.TabContainer csTabContainer;

        protected global::System.Web.UI.WebControls.Label lbComponentsTitle;

        protected global::System.Web.UI.WebControls.Label lbSubtitle1;

        protected global::System.Web.UI.UpdatePanel upComponents;

        protected global::CellSupervisor.ImageLabel ilCellSupervisor;

        protected global::CellSupervisor.ImageLabel ilPLCMgr;

        protected global::CellSupervisor.ImageLabel ilConfigMgr;

        protected global::CellSupervisor.ImageLabel ilNotMgr;

        protected global::System.Web.UI.WebControls.Label lbSubtitle2;

        protected global::System.Web.UI.WebControls.PlaceHolder phAdditionalComponents;
    }
}
