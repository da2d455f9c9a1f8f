<%@ Control Language="C#" Inherits="CellSupervisor.LabelTextbox" %>
<table id="tblUCLT" runat="server" class="label-textbox"><tr><td><asp:Label ID="lblDisplay" runat="server" /></td><td><asp:TextBox ID="txbSummary" runat="server" ReadOnly="true" /></td></tr></table>
