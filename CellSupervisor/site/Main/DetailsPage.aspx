<%@ Page Title="Cell Supervisor" Language="C#" MasterPageFile="~/Site.Master" Inherits="CellSupervisor.DetailsPage" %>
<%@ Register TagPrefix="uc" TagName="ImageLabel" Src="~/Controls/ImageLabel.ascx" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Timer ID="Timer1" runat="server" Interval="2000" OnTick="Timer1_Tick" />
    <asp:Timer ID="Timer2" runat="server" Interval="5000" OnTick="Timer2_Tick" />
    <div class="details-tabs">
        <asp:UpdatePanel ID="upTabs" runat="server" UpdateMode="Conditional">
            <Triggers><asp:AsyncPostBackTrigger ControlID="Timer1" EventName="Tick" /></Triggers>
            <ContentTemplate>
                <act:TabContainer ID="csTabContainer" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <div class="details-components">
        <asp:Label ID="lbComponentsTitle" runat="server" CssClass="section-name" Text="<%$ Resources:CSStrings, WAICS_SystemComponents %>" />
        <asp:Label ID="lbSubtitle1" runat="server" CssClass="group-title" Text="<%$ Resources:CSStrings, WAICS_AutomationServer %>" />
        <asp:UpdatePanel ID="upComponents" runat="server" UpdateMode="Conditional">
            <Triggers><asp:AsyncPostBackTrigger ControlID="Timer2" EventName="Tick" /></Triggers>
            <ContentTemplate>
                <uc:ImageLabel ID="ilCellSupervisor" runat="server" ItemText="<%$ Resources:CSStrings, WAICS_CellSupervisor %>" ItemImageUrl="~/Images/GrayCircle16.png" />
                <uc:ImageLabel ID="ilPLCMgr" runat="server" ItemText="PLC Manager" ItemImageUrl="~/Images/GrayCircle16.png" />
                <uc:ImageLabel ID="ilConfigMgr" runat="server" ItemText="<%$ Resources:CSStrings, WAICS_OptionsManager %>" ItemImageUrl="~/Images/GrayCircle16.png" />
                <uc:ImageLabel ID="ilNotMgr" runat="server" ItemText="<%$ Resources:CSStrings, WAICS_ConfigNotificationManager %>" ItemImageUrl="~/Images/GrayCircle16.png" />
                <asp:Label ID="lbSubtitle2" runat="server" CssClass="group-title" Text="<%$ Resources:CSStrings, WAICS_Additional %>" />
                <asp:PlaceHolder ID="phAdditionalComponents" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
</asp:Content>
