<%@ Page Title="Notification groups" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.GroupConfigPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanelGroup" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbMessage" runat="server" Text="<%$ Resources:CSStrings, WAICS_ConfigGroup %>" /></h2>
            <p><asp:Button ID="btnAddGroup" runat="server" Text="<%$ Resources:CSStrings, WAICS_AddGroup %>" OnClick="AddGroup_Clicked" /></p>
            <table>
                <tr>
                    <td><asp:Label ID="Label1" runat="server" Text="<%$ Resources:CSStrings, WAICS_NotificationGroups %>" /></td>
                    <td><asp:Label ID="lbDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationInGroup %>" /></td>
                </tr>
                <tr>
                    <td valign="top"><asp:ListBox ID="listBoxGroups" runat="server" Rows="12" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="OnSelectedGroupChanged" /></td>
                    <td valign="top">
                        <asp:GridView ID="gvDestinations" runat="server" AutoGenerateColumns="false" Width="380px">
                            <Columns>
                                <asp:BoundField DataField="Name" HeaderText="<%$ Resources:CSStrings, WAICS_DestinationName %>" />
                                <asp:BoundField DataField="TypeAsString" HeaderText="<%$ Resources:CSStrings, WAICS_DestinationType %>" />
                                <asp:CheckBoxField DataField="Active" HeaderText="<%$ Resources:CSStrings, WAICS_Active %>" />
                            </Columns>
                        </asp:GridView>
                    </td>
                </tr>
            </table>
            <p>
                <asp:Button ID="btnEditGroup" runat="server" Text="<%$ Resources:CSStrings, WAICS_EditGroup %>" OnClick="EditGroup_Clicked" />
                <asp:Button ID="btnRemoveGroup" runat="server" Text="<%$ Resources:CSStrings, WAICS_RemoveGroup %>" OnClick="RemoveGroup_Clicked" />
                <act:ConfirmButtonExtender ID="ConfirmButtonExtender1" runat="server" TargetControlID="btnRemoveGroup" ConfirmText="<%$ Resources:CSStrings, WAICS_GroupConfirmRemove %>" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
