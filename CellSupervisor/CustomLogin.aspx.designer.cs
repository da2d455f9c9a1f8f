namespace CellSupervisor
{
    public partial class CustomLogin
    {
        protected global::System.Web.UI.WebControls.Localize LoginText;
        protected global::System.Web.UI.WebControls.Localize EnterPassword;
        protected global::System.Web.UI.WebControls.Literal FailureText;
        protected global::System.Web.UI.WebControls.ValidationSummary LoginUserValidationSummary;
        protected global::System.Web.UI.WebControls.Localize AccountInfo;
        protected global::System.Web.UI.WebControls.Label UserNameLabel;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator UserNameRequired;
        protected global::System.Web.UI.WebControls.Label PasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator PasswordRequired;
        protected global::System.Web.UI.WebControls.Button LoginButton;
    }
}
