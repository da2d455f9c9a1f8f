namespace CellSupervisor
{
    public partial class Register
    {
        protected global::System.Web.UI.WebControls.Localize lbCreateAccount;
        protected global::System.Web.UI.WebControls.Localize lbFormForAccount;
        protected global::System.Web.UI.WebControls.Localize lbPasswordRequirement;
        protected global::System.Web.UI.WebControls.Literal ErrorMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary RegisterUserValidationSummary;
        protected global::System.Web.UI.WebControls.Localize lbAccountInfo;
        protected global::System.Web.UI.WebControls.Label UserNameLabel;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator UserNameRequired;
        protected global::System.Web.UI.WebControls.CustomValidator UserNameValid;
        protected global::System.Web.UI.WebControls.Label EmailLabel;
        protected global::System.Web.UI.WebControls.TextBox Email;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator EmailRequired;
        protected global::System.Web.UI.WebControls.Label PasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox Password;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator PasswordRequired;
        protected global::System.Web.UI.WebControls.CustomValidator PasswordValid;
        protected global::System.Web.UI.WebControls.Label ConfirmPasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox ConfirmPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ConfirmPasswordRequired;
        protected global::System.Web.UI.WebControls.CompareValidator PasswordCompare;
        protected global::System.Web.UI.WebControls.Label UseRolesLabel;
        protected global::System.Web.UI.WebControls.CheckBoxList CBLUserRoles;
        protected global::System.Web.UI.WebControls.ListItem CBAdmin;
        protected global::System.Web.UI.WebControls.ListItem CBUser;
        protected global::System.Web.UI.WebControls.ListItem CBIntegrator;
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::System.Web.UI.WebControls.Button CreateUserButton;
    }
}
