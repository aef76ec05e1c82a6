<%@ Page Language="C#" Inherits="DaldaTra.report_low_value_pool" %>
<html><head><title>Low-value pool</title></head>
<body><%= License %><form runat="server">
<h3>Low-value pool <asp:Label id="TAdj" runat="server" /></h3>
<input type="hidden" id="step" value="1" runat="server" /><asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="Year" HeaderText="Year" />
<asp:BoundColumn DataField="Open" HeaderText="Open" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="New" HeaderText="New" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Close" HeaderText="Close" DataFormatString="{0:F2}" />
</Columns></asp:DataGrid>

</form></body></html>
