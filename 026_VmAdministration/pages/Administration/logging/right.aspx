<%@ Page Language="C#" Inherits="VmAdministration.logging_right" %>
<html><head><title>Login log</title></head>
<body><form runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="50" OnPageIndexChanged="ChangePage">
<Columns>
<asp:BoundColumn DataField="Username" HeaderText="Username" />
<asp:BoundColumn DataField="ClientAddress" HeaderText="Address" />
<asp:BoundColumn DataField="LogTime" HeaderText="Time" />
<asp:BoundColumn DataField="InOut" HeaderText="In/Out" />
</Columns>
</asp:DataGrid>
</form></body></html>
