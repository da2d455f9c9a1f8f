<%@ Page Title="Destinations" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.DestinationConfigPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelDest" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbMessage" runat="server" Text="<%$ Resources:CSStrings, WAICS_ConfigDestination %>" /></h2>
            <p>
                <asp:Label ID="lbDestType" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationType %>" />
                <asp:RadioButtonList ID="rbtnDestType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="OnSelectionChanged">
                    <asp:ListItem Value="User" Text="User" />
                    <asp:ListItem Value="PLC" Text="PLC" />
                </asp:RadioButtonList>
                <asp:Button ID="btnAddDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_AddDestination %>" OnClick="AddDestination_Clicked" />
            </p>
            <table>
                <tr>
                    <td><asp:Label ID="lbAllDest" runat="server" Text="<%$ Resources:CSStrings, WAICS_AvailableDestination %>" /></td>
                    <td><asp:Label ID="lbDestDetails" runat="server" Text="<%$ Resources:CSStrings, WAICS_Details %>" /></td>
                </tr>
                <tr>
                    <td><asp:ListBox ID="listBoxDestinations" runat="server" Rows="12" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="OnSelectedDestinationChanged" /></td>
                    <td><asp:ListBox ID="listBoxDestDetails" runat="server" Rows="12" Width="320px" /></td>
                </tr>
            </table>
            <p>
                <asp:Button ID="btnEditDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_EditDestination %>" OnClick="EditDestination_Clicked" />
                <asp:Button ID="btnRemoveDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_RemoveDestination %>" OnClick="RemoveDestination_Clicked" />
                <act:ConfirmButtonExtender ID="ConfirmButtonExtender1" runat="server" TargetControlID="btnRemoveDestination" ConfirmText="<%$ Resources:CSStrings, WAICS_DestConfirmRemove %>" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
