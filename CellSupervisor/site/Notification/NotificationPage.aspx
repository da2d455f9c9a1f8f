<%@ Page Title="Notification" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.NotificationPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upNotification" runat="server">
        <ContentTemplate>
            <h2><%= Resources.CSStrings.WAICS_Notifications %></h2>
            <asp:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="notificationName" Display="None" ValidationGroup="Notification" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" />
            <act:ValidatorCalloutExtender ID="NReqE" runat="server" TargetControlID="NReq" />
            <p><asp:Label ID="lbMessage" runat="server" CssClass="failureNotification" Visible="false" /></p>
            <p>
                <asp:Label ID="lbNotificationName" runat="server" AssociatedControlID="notificationName" Text="<%$ Resources:CSStrings, WAICS_NotificationName %>" />
                <asp:TextBox ID="notificationName" runat="server" />
            </p>
            <p>
                <asp:Label ID="lbSummary" runat="server" AssociatedControlID="tbSummary" Text="<%$ Resources:CSStrings, WAICS_Summary %>" /><br />
                <asp:TextBox ID="tbSummary" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
            </p>
            <p><asp:Label ID="lbIncludeDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_SelectDestinationForNotification %>" /></p>
            <asp:TreeView ID="tvDestination" runat="server" ShowCheckBoxes="All" PopulateNodesFromClient="false" OnTreeNodePopulate="PopulateNodes">
                <Nodes>
                    <asp:TreeNode Text="Groups" Value="Groups" PopulateOnDemand="true" ShowCheckBox="false" SelectAction="Expand" />
                    <asp:TreeNode Text="Users" Value="Users" PopulateOnDemand="true" ShowCheckBox="false" SelectAction="Expand" />
                    <asp:TreeNode Text="PLCs" Value="PLCs" PopulateOnDemand="true" ShowCheckBox="false" SelectAction="Expand" />
                </Nodes>
            </asp:TreeView>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="<%$ Resources:CSStrings, WAICS_Save %>" ValidationGroup="Notification" OnClick="SaveNotification_Clicked" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" CausesValidation="false" OnClick="CancelNotification_Clicked" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
