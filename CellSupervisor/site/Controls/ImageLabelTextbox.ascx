<%@ Control Language="C#" Inherits="CellSupervisor.ImageLabelTextbox" %>
<table id="tblILT" runat="server" class="image-label-textbox"><tr><td><asp:Image ID="imgItem" runat="server" /></td><td><asp:Label ID="lblSummary" runat="server" /></td><td><asp:TextBox ID="txbSummary" runat="server" ReadOnly="true" /></td></tr></table>
