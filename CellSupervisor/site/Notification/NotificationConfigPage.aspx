<%@ Page Title="Notifications" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.NotificationConfigPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upNotificationConfig" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbMessage" runat="server" Text="<%$ Resources:CSStrings, WAICS_ConfigNotification %>" /></h2>
            <p><asp:Button ID="btnAddNotification" runat="server" Text="<%$ Resources:CSStrings, WAICS_AddNotification %>" OnClick="AddNotification_Clicked" /></p>
            <table>
                <tr>
                    <td><asp:Label ID="Label1" runat="server" Text="<%$ Resources:CSStrings, WAICS_Notifications %>" /></td>
                    <td><asp:Label ID="lbDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationForNotification %>" /></td>
                </tr>
                <tr>
                    <td valign="top"><asp:ListBox ID="listBoxNotifications" runat="server" Rows="12" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="OnSelectedNotificationChanged" /></td>
                    <td valign="top">
                        <asp:GridView ID="gvDestinations" runat="server" AutoGenerateColumns="false" Width="380px">
                            <Columns>
                                <asp:BoundField DataField="Name" HeaderText="<%$ Resources:CSStrings, WAICS_DestinationName %>" />
                                <asp:BoundField DataField="Type" HeaderText="<%$ Resources:CSStrings, WAICS_DestinationType %>" />
                                <asp:CheckBoxField DataField="Active" HeaderText="<%$ Resources:CSStrings, WAICS_Active %>" />
                            </Columns>
                        </asp:GridView>
                    </td>
                </tr>
            </table>
            <p>
                <asp:Button ID="btnEditNotification" runat="server" Text="<%$ Resources:CSStrings, WAICS_EditNotification %>" OnClick="EditNotification_Clicked" />
                <asp:Button ID="btnRemoveNotification" runat="server" Text="<%$ Resources:CSStrings, WAICS_RemoveNotification %>" OnClick="RemoveNotification_Clicked" />
                <act:ConfirmButtonExtender ID="ConfirmButtonExtender1" runat="server" TargetControlID="btnRemoveNotification" ConfirmText="<%$ Resources:CSStrings, WAICS_NotificationConfirmRemove %>" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
