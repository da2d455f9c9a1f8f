<%@ Control Language="C#" Inherits="CellSupervisor.StatusControl" %>
<table id="tblUCSC" runat="server" class="status-control"><tr><td><asp:Label ID="lblName" runat="server" /></td><td><asp:Image ID="imgItem1" runat="server" /></td><td><asp:Image ID="imgItem2" runat="server" /></td><td><asp:Image ID="imgItem3" runat="server" /></td></tr></table>
