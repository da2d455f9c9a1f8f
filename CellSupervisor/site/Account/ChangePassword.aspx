<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/ConfigMgr.Master" Inherits="CellSupervisor.ChangePassword" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <h2><asp:Localize ID="lbChangePassword" runat="server" Text="<%$ Resources:CSStrings, WAICS_ChangePassword %>" /></h2>
    <p><asp:Localize ID="ChangePasswordMessage1" runat="server" Text="<%$ Resources:CSStrings, WAICS_ChangePasswordMessage1 %>" /></p>
    <p><asp:Localize ID="ChangePasswordMessage2" runat="server" Text="<%$ Resources:CSStrings, WAICS_ChangePasswordMessage2 %>" /></p>
    <span class="failureNotification"><asp:Literal ID="FailureText" runat="server" /></span>
    <asp:ValidationSummary ID="ChangeUserPasswordValidationSummary" runat="server" CssClass="failureNotification" ValidationGroup="ChangeUserPasswordValidationGroup" />
    <fieldset class="changePassword">
        <legend><asp:Localize ID="AccountInfo" runat="server" Text="<%$ Resources:CSStrings, WAICS_AccountInfo %>" /></legend>
        <p>
            <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName" Text="<%$ Resources:CSStrings, WAICS_UserName %>" />
            <asp:TextBox ID="UserName" runat="server" CssClass="textEntry" ReadOnly="true" />
        </p>
        <p>
            <asp:Label ID="NewPasswordLabel" runat="server" AssociatedControlID="NewPassword" Text="<%$ Resources:CSStrings, WAICS_NewPassword %>" />
            <asp:TextBox ID="NewPassword" runat="server" CssClass="passwordEntry" TextMode="Password" />
            <asp:RequiredFieldValidator ID="NewPasswordRequired" runat="server" ControlToValidate="NewPassword" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_NewPasswordRequired %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
            <asp:CustomValidator ID="PasswordValid" runat="server" ControlToValidate="NewPassword" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordRequirement %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
        </p>
        <p>
            <asp:Label ID="ConfirmNewPasswordLabel" runat="server" AssociatedControlID="ConfirmNewPassword" Text="<%$ Resources:CSStrings, WAICS_ConfirmNewPassword %>" />
            <asp:TextBox ID="ConfirmNewPassword" runat="server" CssClass="passwordEntry" TextMode="Password" />
            <asp:RequiredFieldValidator ID="ConfirmNewPasswordRequired" runat="server" ControlToValidate="ConfirmNewPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_ConfirmPasswordRequired %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
            <asp:CompareValidator ID="NewPasswordCompare" runat="server" ControlToCompare="NewPassword" ControlToValidate="ConfirmNewPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_NewPasswordCompare %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
        </p>
    </fieldset>
    <p class="submitButton">
        <asp:Button ID="CancelPushButton" runat="server" CausesValidation="False" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" OnClick="OnCancel" />
        <asp:Button ID="ChangePasswordPushButton" runat="server" Text="<%$ Resources:CSStrings, WAICS_ChangePassword %>" OnClick="OnChangePassword" ValidationGroup="ChangeUserPasswordValidationGroup" />
    </p>
</asp:Content>
