<%@ Page Title="User destination" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.UserDestinationPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelUser" runat="server">
        <ContentTemplate>
            <h2><%= Resources.CSStrings.WAICS_UserDestinations %></h2>
            <asp:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="tbUserName" Display="None" ValidationGroup="UserDestination" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" />
            <act:ValidatorCalloutExtender ID="NReqE" runat="server" TargetControlID="NReq" />
            <p><asp:Label ID="lbMessage" runat="server" CssClass="failureNotification" Visible="false" /></p>
            <p>
                <asp:Label ID="lbUserName" runat="server" AssociatedControlID="tbUserName" Text="<%$ Resources:CSStrings, WAICS_DestinationName %>" />
                <asp:TextBox ID="tbUserName" runat="server" />
                <asp:CheckBox ID="chxActive" runat="server" Text="<%$ Resources:CSStrings, WAICS_Active %>" />
            </p>
            <p>
                <asp:Label ID="lbEmai" runat="server" AssociatedControlID="tbEmail" Text="<%$ Resources:CSStrings, WAICS_EmailAddress %>" />
                <asp:TextBox ID="tbEmail" runat="server" />
                <asp:Button ID="btnAddEmail" runat="server" Text="<%$ Resources:CSStrings, WAICS_AddEmail %>" OnClick="AddEmail_Clicked" />
            </p>
            <p>
                <asp:Label ID="lbSMS" runat="server" AssociatedControlID="tbSMS" Text="<%$ Resources:CSStrings, WAICS_PhoneNumber %>" />
                <asp:TextBox ID="tbSMS" runat="server" />
                <asp:Button ID="btnAddSMS" runat="server" Text="<%$ Resources:CSStrings, WAICS_AddSMS %>" OnClick="AddSMS_Clicked" />
            </p>
            <asp:Label ID="lbDestDetails" runat="server" Text="<%$ Resources:CSStrings, WAICS_IncludedEmailAndSMS %>" />
            <asp:GridView ID="gvAddresses" runat="server" AutoGenerateColumns="false" DataKeyNames="Id,Active"
                OnRowDataBound="gvAddresses_RowDataBound" OnRowEditing="gvAddresses_RowEditing"
                OnRowCancelingEdit="gvAddresses_RowCancelingEdit" OnRowUpdating="gvAddresses_RowUpdating"
                OnRowDeleting="gvAddresses_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="TypeAsString" HeaderText="<%$ Resources:CSStrings, WAICS_ActionType %>" ReadOnly="true" />
                    <asp:BoundField DataField="Display" HeaderText="<%$ Resources:CSStrings, WAICS_Address %>" />
                    <asp:TemplateField HeaderText="<%$ Resources:CSStrings, WAICS_Active %>">
                        <ItemTemplate><asp:CheckBox ID="chkActive" runat="server" Enabled="false" /></ItemTemplate>
                        <EditItemTemplate><asp:CheckBox ID="chkActive" runat="server" /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" CausesValidation="false" />
                </Columns>
            </asp:GridView>
            <p>
                <asp:Button ID="btnOk" runat="server" Text="<%$ Resources:CSStrings, WAICS_Ok %>" ValidationGroup="UserDestination" OnClick="Ok_Clicked" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" CausesValidation="false" OnClick="Cancel_Clicked" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
