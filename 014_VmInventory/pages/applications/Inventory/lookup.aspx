<%@ Page Language="C#" Inherits="VmInventory.lookup" %>
<html><head><title>Suppliers</title></head><body>
<form runat="server">
<input type="hidden" id="step" runat="server" value="0" />
<p>Keyword <asp:TextBox ID="Keyword" runat="server" /> <asp:Button ID="Go" runat="server" Text="Go" OnClick="OnGo" /></p>
<asp:DataGrid ID="grid" runat="server" AutoGenerateColumns="false" PageSize="50" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Name" HeaderText="Name" />
<asp:BoundColumn DataField="Address" HeaderText="Address" />
<asp:ButtonColumn Text="Select" CommandName="Select" />
</Columns>
</asp:DataGrid>
</form></body></html>
