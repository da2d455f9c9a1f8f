namespace CellSupervisor
{
    public partial class UserManagement
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanelUser;
        protected global::System.Web.UI.WebControls.ValidationSummary ChangeUserPasswordValidationSummary;
        protected global::System.Web.UI.WebControls.Label lbMessage;
        protected global::System.Web.UI.WebControls.Label lbUser;
        protected global::System.Web.UI.WebControls.ListBox listBoxAllUsers;
        protected global::System.Web.UI.WebControls.Label actionTypeLabel;
        protected global::System.Web.UI.WebControls.RadioButtonList rblAction;
        protected global::System.Web.UI.WebControls.Panel pnlUserRoles;
        protected global::System.Web.UI.WebControls.Label UseRolesLabel;
        protected global::System.Web.UI.WebControls.CheckBoxList CBLUserRoles;
        protected global::System.Web.UI.WebControls.Panel pnlChangePassword;
        protected global::System.Web.UI.WebControls.Label NewPasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox NewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator NewPasswordRequired;
        protected global::System.Web.UI.WebControls.CustomValidator PasswordValid;
        protected global::System.Web.UI.WebControls.Label ConfirmNewPasswordLabel;
        protected global::System.Web.UI.WebControls.TextBox ConfirmNewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ConfirmNewPasswordRequired;
        protected global::System.Web.UI.WebControls.CompareValidator NewPasswordCompare;
        protected global::System.Web.UI.WebControls.Panel pnlRemoveUser;
        protected global::System.Web.UI.WebControls.Label lbConfirmRemove;
        protected global::System.Web.UI.WebControls.CheckBox chxConfirm;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
