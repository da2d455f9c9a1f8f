<%@ Page Title="Log In" Language="C#" MasterPageFile="~/Site.Master" Inherits="CellSupervisor.CustomLogin" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <h2><asp:Localize ID="LoginText" runat="server" Text="<%$ Resources:CSStrings, WAICS_LogIn %>" /></h2>
    <p><asp:Localize ID="EnterPassword" runat="server" Text="<%$ Resources:CSStrings, WAICS_EnterPassword %>" /></p>
    <span class="failureNotification"><asp:Literal ID="FailureText" runat="server" /></span>
    <asp:ValidationSummary ID="LoginUserValidationSummary" runat="server" CssClass="failureNotification" ValidationGroup="LoginUserValidationGroup" />
    <fieldset class="login">
        <legend><asp:Localize ID="AccountInfo" runat="server" Text="<%$ Resources:CSStrings, WAICS_AccountInfo %>" /></legend>
        <p>
            <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName" Text="<%$ Resources:CSStrings, WAICS_UserName %>" />
            <asp:TextBox ID="UserName" runat="server" CssClass="textEntry" />
            <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" Text="*" ValidationGroup="LoginUserValidationGroup" />
        </p>
        <p>
            <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" Text="<%$ Resources:CSStrings, WAICS_Password %>" />
            <asp:TextBox ID="Password" runat="server" CssClass="passwordEntry" TextMode="Password" />
            <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" CssClass="failureNotification" ErrorMessage="<%$ Resources:CSStrings, WAICS_PasswordRequired %>" Text="*" ValidationGroup="LoginUserValidationGroup" />
        </p>
    </fieldset>
    <p class="submitButton">
        <asp:Button ID="LoginButton" runat="server" Text="<%$ Resources:CSStrings, WAICS_LogIn %>" OnClick="OnSubmitClick" ValidationGroup="LoginUserValidationGroup" />
    </p>
</asp:Content>
