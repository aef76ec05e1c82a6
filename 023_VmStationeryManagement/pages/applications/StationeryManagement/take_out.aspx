<%@ Page Language="C#" Inherits="VmStationeryManagement.take_out_main" %>
<html><head><title>Stationery taken out</title></head><body><form runat="server">
<h3>Stationery taken out</h3>
<p>Title <asp:TextBox id="Title" runat="server" ReadOnly="true" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" ReadOnly="true" /></p>
<p>Date <asp:TextBox id="DT" runat="server" ReadOnly="true" /></p>
<p>Item <asp:TextBox id="Item" runat="server" ReadOnly="true" /></p>
<p>Staff <asp:TextBox id="Staff" runat="server" ReadOnly="true" /></p>
<p>Number <asp:TextBox id="Num" runat="server" ReadOnly="true" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" ReadOnly="true" /></p>
<input type="hidden" id="sf_id1" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
