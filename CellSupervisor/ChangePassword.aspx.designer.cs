namespace CellSupervisor
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.WebControls.Localize lbChangePassword;
        protected global::System.Web.UI.WebControls.Localize ChangePasswordMessage1;
        protected global::System.Web.UI.WebControls.Localize ChangePasswordMessage2;
        protected global::System.Web.UI.WebControls.Literal FailureText;
        protected global::System.Web.UI.WebControls.ValidationSummary ChangeUserPasswordValidationSummary;
        protected global::System.Web.UI.WebControls.Localize AccountInfo;
        protected global::System.Web.UI.WebControls.Label UserNameLabel;
        protected global::System.Web.UI.WebControls.TextBox UserName;
        protected global::System.Web.UI.WebControls.Label NewPasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox NewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator NewPasswordRequired;
        protected global::System.Web.UI.WebControls.CustomValidator PasswordValid;
        protected global::System.Web.UI.WebControls.Label ConfirmNewPasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox ConfirmNewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ConfirmNewPasswordRequired;
        protected global::System.Web.UI.WebControls.CompareValidator NewPasswordCompare;
        protected global::System.Web.UI.WebControls.Button ChangePasswordPushButton;
        protected global::System.Web.UI.WebControls.Button CancelPushButton;
    }
}
