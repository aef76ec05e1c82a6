<%@ Page Language="C#" Inherits="VmInformationCenter.ProductListPage" %>
<html><head><title>Products</title></head><body><form runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false">
<Columns><asp:BoundColumn DataField="Name" HeaderText="Product" /><asp:BoundColumn DataField="Value" HeaderText="Licence" /></Columns>
</asp:DataGrid>
</form></body></html>
