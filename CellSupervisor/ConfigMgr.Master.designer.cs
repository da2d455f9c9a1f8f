namespace CellSupervisor
{
    public partial class ConfigMgr
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image imgLogo;

        protected global::System.Web.UI.WebControls.Label lbTitle;

        protected global::System.Web.UI.WebControls.LinkButton lbtnBackToMain;

        protected global::System.Web.UI.WebControls.LinkButton btnSetSpanish;

        protected global::System.Web.UI.WebControls.LinkButton btnSetEnglish;

        protected global::System.Web.UI.WebControls.Menu NavigationMenu;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;

        protected global::System.Web.UI.WebControls.Label lbFooter;
    }
}
