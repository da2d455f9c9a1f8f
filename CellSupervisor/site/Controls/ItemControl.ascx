<%@ Control Language="C#" Inherits="CellSupervisor.ItemControl" %>
<table id="tblUCIC" runat="server" class="item-control"><tr><td><asp:Label ID="lblItem1" runat="server" /></td><td><asp:TextBox ID="txbItem1" runat="server" ReadOnly="true" /></td></tr><tr><td><asp:Label ID="lblItem2" runat="server" /></td><td><asp:TextBox ID="txbItem2" runat="server" ReadOnly="true" /></td></tr></table>
