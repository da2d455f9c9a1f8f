<%@ Page Title="User Management" Language="C#" MasterPageFile="~/ConfigMgr.Master" Inherits="CellSupervisor.UserManagement" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelUser" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbUser" runat="server" Text="<%$ Resources:CSStrings, WAICS_UserManagement %>" /></h2>
            <asp:ValidationSummary ID="ChangeUserPasswordValidationSummary" runat="server" CssClass="failureNotification" ValidationGroup="ChangeUserPasswordValidationGroup" />
            <p><asp:Label ID="lbMessage" runat="server" CssClass="message" /></p>
            <table class="userManagement">
                <tr>
                    <td>
                        <asp:ListBox ID="listBoxAllUsers" runat="server" Rows="10" AutoPostBack="true" OnSelectedIndexChanged="User_SelectedIndexChanged" />
                    </td>
                    <td>
                        <asp:Label ID="actionTypeLabel" runat="server" Text="<%$ Resources:CSStrings, WAICS_ActionType %>" />
                        <asp:RadioButtonList ID="rblAction" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Action_SelectedIndexChanged">
                            <asp:ListItem Value="UpdateUserRoles" Selected="True" Text="<%$ Resources:CSStrings, WAICS_UpdateUserRoles %>" />
                            <asp:ListItem Value="ChangePassword" Text="<%$ Resources:CSStrings, WAICS_ChangePassword %>" />
                            <asp:ListItem Value="RemoveUser" Text="<%$ Resources:CSStrings, WAICS_DeleteUser %>" />
                        </asp:RadioButtonList>
                        <asp:Panel ID="pnlUserRoles" runat="server">
                            <asp:Label ID="UseRolesLabel" runat="server" Text="<%$ Resources:CSStrings, WAICS_SelectRoles %>" />
                            <asp:CheckBoxList ID="CBLUserRoles" runat="server">
                                <asp:ListItem Value="Administrator" Text="<%$ Resources:CSStrings, WAICS_Administrator %>" />
                                <asp:ListItem Value="Everybody" Text="<%$ Resources:CSStrings, WAICS_User %>" />
                                <asp:ListItem Value="SystemIntegrator" Text="<%$ Resources:CSStrings, WAICS_SystemIntegrator %>" />
                            </asp:CheckBoxList>
                        </asp:Panel>
                        <asp:Panel ID="pnlChangePassword" runat="server" Visible="false">
                            <p>
                                <asp:Label ID="NewPasswordLabel" runat="server" AssociatedControlID="NewPassword" Text="<%$ Resources:CSStrings, WAICS_NewPassword %>" />
                                <asp:TextBox ID="NewPassword" runat="server" TextMode="Password" />
                                <asp:RequiredFieldValidator ID="NewPasswordRequired" runat="server" ControlToValidate="NewPassword" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_NewPasswordRequired %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
                                <asp:CustomValidator ID="PasswordValid" runat="server" ControlToValidate="NewPassword" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordRequirement %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
                            </p>
                            <p>
                                <asp:Label ID="ConfirmNewPasswordLabel" runat="server" AssociatedControlID="ConfirmNewPassword" Text="<%$ Resources:CSStrings, WAICS_ConfirmNewPassword %>" />
                                <asp:TextBox ID="ConfirmNewPassword" runat="server" TextMode="Password" />
                                <asp:RequiredFieldValidator ID="ConfirmNewPasswordRequired" runat="server" ControlToValidate="ConfirmNewPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_ConfirmPasswordRequired %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
                                <asp:CompareValidator ID="NewPasswordCompare" runat="server" ControlToCompare="NewPassword" ControlToValidate="ConfirmNewPassword" CssClass="failureNotification" Display="Dynamic" ErrorMessage="<%$ Resources:CSStrings, WAICS_NewPasswordCompare %>" Text="*" ValidationGroup="ChangeUserPasswordValidationGroup" />
                            </p>
                        </asp:Panel>
                        <asp:Panel ID="pnlRemoveUser" runat="server" Visible="false">
                            <asp:Label ID="lbConfirmRemove" runat="server" Text="<%$ Resources:CSStrings, WAICS_ConfirmDelete %>" />
                            <asp:CheckBox ID="chxConfirm" runat="server" />
                        </asp:Panel>
                        <asp:Button ID="btnSubmit" runat="server" Text="<%$ Resources:CSStrings, WAICS_Ok %>" OnClick="Submit_Clicked" CausesValidation="false" />
                    </td>
                </tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
