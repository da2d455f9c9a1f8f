<%@ Page Title="Create User" Language="C#" MasterPageFile="~/ConfigMgr.Master" Inherits="CellSupervisor.Register" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <h2><asp:Localize ID="lbCreateAccount" runat="server" Text="<%$ Resources:CSStrings, WAICS_CreateNewAccount %>" /></h2>
    <p><asp:Localize ID="lbFormForAccount" runat="server" Text="<%$ Resources:CSStrings, WAICS_FormForAccount %>" /></p>
    <p><asp:Localize ID="lbPasswordRequirement" runat="server" Text="<%$ Resources:CSStrings, WAICS_PasswordRequirement %>" /></p>
    <span class="failureNotification"><asp:Literal ID="ErrorMessage" runat="server" /></span>
    <asp:ValidationSummary ID="RegisterUserValidationSummary" runat="server" CssClass="failureNotification" ValidationGroup="RegisterUserValidationGroup" />
    <fieldset class="register">
        <legend><asp:Localize ID="lbAccountInfo" runat="server" Text="<%$ Resources:CSStrings, WAICS_AccountInfo %>" /></legend>
        <p>
            <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName" Text="<%$ Resources:CSStrings, WAICS_UserName %>" />
            <asp:TextBox ID="UserName" runat="server" CssClass="textEntry" />
            <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" Text="*" ValidationGroup="RegisterUserValidationGroup" />
            <asp:CustomValidator ID="UserNameValid" runat="server" ControlToValidate="UserName" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameInUse %>" Text="*" ValidationGroup="RegisterUserValidationGroup" OnServerValidate="UsernameValidate" />
        </p>
        <p>
            <asp:Label ID="EmailLabel" runat="server" AssociatedControlID="Email" Text="<%$ Resources:CSStrings, WAICS_Email %>" />
            <asp:TextBox ID="Email" runat="server" CssClass="textEntry" />
            <asp:RequiredFieldValidator ID="EmailRequired" runat="server" ControlToValidate="Email" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_EmailRequired %>" Text="*" ValidationGroup="RegisterUserValidationGroup" />
        </p>
        <p>
            <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" Text="<%$ Resources:CSStrings, WAICS_Password %>" />
            <asp:TextBox ID="Password" runat="server" CssClass="passwordEntry" TextMode="Password" />
            <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordRequired %>" Text="*" ValidationGroup="RegisterUserValidationGroup" />
            <asp:CustomValidator ID="PasswordValid" runat="server" ControlToValidate="Password" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordRequirement %>" Text="*" ValidationGroup="RegisterUserValidationGroup" OnServerValidate="PasswordValidate" />
        </p>
        <p>
            <asp:Label ID="ConfirmPasswordLabel" runat="server" AssociatedControlID="ConfirmPassword" Text="<%$ Resources:CSStrings, WAICS_ConfirmNewPassword %>" />
            <asp:TextBox ID="ConfirmPassword" runat="server" CssClass="passwordEntry" TextMode="Password" />
            <asp:RequiredFieldValidator ID="ConfirmPasswordRequired" runat="server" ControlToValidate="ConfirmPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_ConfirmPasswordRequired %>" Text="*" ValidationGroup="RegisterUserValidationGroup" />
            <asp:CompareValidator ID="PasswordCompare" runat="server" ControlToCompare="Password" ControlToValidate="ConfirmPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordCompare %>" Text="*" ValidationGroup="RegisterUserValidationGroup" />
        </p>
        <p>
            <asp:Label ID="UseRolesLabel" runat="server" AssociatedControlID="CBLUserRoles" Text="<%$ Resources:CSStrings, WAICS_SelectRoles %>" />
            <asp:CheckBoxList ID="CBLUserRoles" runat="server">
                <asp:ListItem ID="CBAdmin" runat="server" Value="Administrator" Text="<%$ Resources:CSStrings, WAICS_Administrator %>" />
                <asp:ListItem ID="CBUser" runat="server" Value="Everybody" Text="<%$ Resources:CSStrings, WAICS_User %>" />
                <asp:ListItem ID="CBIntegrator" runat="server" Value="SystemIntegrator" Text="<%$ Resources:CSStrings, WAICS_SystemIntegrator %>" />
            </asp:CheckBoxList>
        </p>
        <asp:Label ID="lbMessage" runat="server" Visible="false" />
    </fieldset>
    <p class="submitButton">
        <asp:Button ID="CreateUserButton" runat="server" Text="<%$ Resources:CSStrings, WAICS_CreateUser %>" OnClick="OnCreateUserClick" ValidationGroup="RegisterUserValidationGroup" />
    </p>
</asp:Content>
