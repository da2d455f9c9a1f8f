<%@ Page Title="Component Configuration" Language="C#" MasterPageFile="~/ConfigMgr.Master" Inherits="CellSupervisor.GeneralConfigPage" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upConfigTabs" runat="server">
        <ContentTemplate>
            <h2><asp:Localize runat="server" Text="<%$ Resources:CSStrings, WAICS_ComponentConfig %>" /></h2>
            <asp:RadioButtonList ID="rblComponents" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblComponents_SelectedIndexChanged" />
            <asp:GridView ID="gvConfigItems" runat="server" AutoGenerateColumns="false" DataKeyNames="Label,Value" CssClass="grid"
                OnRowDataBound="gvConfigItems_RowDataBound" OnRowEditing="gvConfigItems_RowEditing" OnRowCancelingEdit="gvConfigItems_RowCancelingEdit"
                OnRowUpdating="gvConfigItems_RowUpdating" OnRowDeleting="gvConfigItems_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="Label" HeaderText="<%$ Resources:CSStrings, WAICS_Label %>" ReadOnly="true" />
                    <asp:BoundField DataField="Description" HeaderText="<%$ Resources:CSStrings, WAICS_Description %>" ReadOnly="true" />
                    <asp:BoundField DataField="ValueType" HeaderText="<%$ Resources:CSStrings, WAICS_DataType %>" ReadOnly="true" />
                    <asp:TemplateField HeaderText="<%$ Resources:CSStrings, WAICS_Value %>">
                        <ItemTemplate><asp:Label runat="server" Text='<%# Eval("Value") %>' /></ItemTemplate>
                        <EditItemTemplate>
                            <asp:DropDownList ID="ddlValueOptions" runat="server" />
                            <asp:TextBox ID="tbValueOptions" runat="server" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowEditButton="true" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
