<%@ Control Language="C#" Inherits="CellSupervisor.ImageLabel" %>
<table id="tblIL" runat="server" class="image-label"><tr><td><asp:Image ID="imgItem" runat="server" /></td><td><asp:Label ID="lblSummary" runat="server" /></td></tr></table>
