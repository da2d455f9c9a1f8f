<%@ Page Title="Destination" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.DestinationPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelDestination" runat="server">
        <ContentTemplate>
            <h2><asp:Localize ID="lbChangePassword" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationInfo %>" /></h2>
            <asp:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="destName" Display="None" ValidationGroup="Destination" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" />
            <act:ValidatorCalloutExtender ID="NReqE" runat="server" TargetControlID="NReq" />
            <p>
                <asp:Label ID="destNameLabel" runat="server" AssociatedControlID="destName" Text="<%$ Resources:CSStrings, WAICS_DestinationName %>" />
                <asp:TextBox ID="destName" runat="server" />
            </p>
            <p>
                <asp:Label ID="destTypeLabel" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationType %>" />
                <asp:RadioButtonList ID="rbtnDestType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="OnSelectionChanged">
                    <asp:ListItem Value="Email" Text="Email" Selected="True" />
                    <asp:ListItem Value="SMS" Text="SMS" />
                    <asp:ListItem Value="PLC" Text="PLC" />
                </asp:RadioButtonList>
            </p>
            <p>
                <asp:Label ID="emailLabel" runat="server" />
                <asp:TextBox ID="email" runat="server" />
                <asp:DropDownList ID="dpPLCs" runat="server" />
                <asp:RadioButtonList ID="rbtnOn" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="On" Text="On" />
                    <asp:ListItem Value="Off" Text="Off" />
                </asp:RadioButtonList>
            </p>
            <p><asp:Label ID="lbMessage" runat="server" CssClass="failureNotification" Visible="false" /></p>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="<%$ Resources:CSStrings, WAICS_Save %>" ValidationGroup="Destination" OnClick="SaveDestination_Clicked" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" CausesValidation="false" OnClick="CancelDestination_Clicked" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
