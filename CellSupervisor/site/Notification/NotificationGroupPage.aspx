<%@ Page Title="Notification group" Language="C#" MasterPageFile="~/ConfigMgr.Master" AutoEventWireup="true" Inherits="CellSupervisor.NotificationGroupPage" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upGroupInfo" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><%= Resources.CSStrings.WAICS_NotificationGroups %></h2>
            <asp:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="groupName" Display="None" ValidationGroup="NotificationGroup" ErrorMessage="<%$ Resources:CSStrings, WAICS_UserNameRequired %>" />
            <act:ValidatorCalloutExtender ID="NReqE" runat="server" TargetControlID="NReq" />
            <p><asp:Label ID="lbMessage" runat="server" CssClass="failureNotification" Visible="false" /></p>
            <p>
                <asp:Label ID="lbGroupName" runat="server" AssociatedControlID="groupName" Text="<%$ Resources:CSStrings, WAICS_GroupName %>" />
                <asp:TextBox ID="groupName" runat="server" />
                <asp:CheckBox ID="chxActive" runat="server" Text="<%$ Resources:CSStrings, WAICS_Active %>" />
            </p>
            <p><asp:Label ID="lbIncludeDestination" runat="server" Text="<%$ Resources:CSStrings, WAICS_DestinationForGroup %>" /></p>
            <table>
                <tr>
                    <td><asp:Label ID="lbUserDestinations" runat="server" Text="<%$ Resources:CSStrings, WAICS_UserDestinations %>" /></td>
                    <td><asp:Label ID="lbPLCDestinations" runat="server" Text="<%$ Resources:CSStrings, WAICS_PLCDestinations %>" /></td>
                </tr>
                <tr>
                    <td valign="top"><asp:CheckBoxList ID="chxAllUserDests" runat="server" /></td>
                    <td valign="top"><asp:CheckBoxList ID="chxAllPLCDests" runat="server" /></td>
                </tr>
            </table>
            <p>
                <asp:Button ID="btnSave" runat="server" Text="<%$ Resources:CSStrings, WAICS_Save %>" ValidationGroup="NotificationGroup" OnClick="SaveGroup_Clicked" />
                <asp:Button ID="btnCancel" runat="server" Text="<%$ Resources:CSStrings, WAICS_Cancel %>" CausesValidation="false" OnClick="CancelGroup_Clicked" />
            </p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
