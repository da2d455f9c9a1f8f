<%@ Page Title="PLC destination" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.PLCDestinationPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelPLC" runat="server">
        <ContentTemplate>
            <h2><%= Resources.CSStrings.WAICS_PLCDestinations %></h2>
            <asp:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="tbName" Display="None" ValidationGroup="PLCDestination" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" />
            <act:ValidatorCalloutExtender ID="NReqE" runat="server" TargetControlID="NReq" />
            <p><asp:Label ID="lbMessage" runat="server" CssClass="failureNotification" Visible="false" /></p>
            <p>
                <asp:Label ID="lbName" runat="server" AssociatedControlID="tbName" Text="<%$ Resources:CSStrings, WAICS_DestinationName %>" />
                <asp:TextBox ID="tbName" runat="server" />
                <asp:CheckBox ID="chxActive" runat="server" Text="<%$ Resources:CSStrings, WAICS_Active %>" />
                <asp:Button ID="btnCopyName" runat="server" Text="<%$ Resources:CSStrings, WAICS_DefaultName %>" CausesValidation="false" OnClick="CopyName_Clicked" />
            </p>
            <p><asp:Label ID="lbAvailablePLCs" runat="server" Text="<%$ Resources:CSStrings, WAICS_AvailablePLCItems %>" /></p>
            <asp:ListBox ID="listBoxPLCs" runat="server" Rows="10" Width="320px" />
            <asp:RadioButtonList ID="rbtnOn" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="On" Text="On" />
                <asp:ListItem Value="Off" Text="Off" />
            </asp:RadioButtonList>
            <p>
                <asp:Button ID="btnOk" runat="server" Text="<%$ Resources:CSStrings, WAICS_Ok %>" ValidationGroup="PLCDestination" OnClick="Ok_Clicked" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" CausesValidation="false" OnClick="Cancel_Clicked" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
