<%@ Page Language="C#" Inherits="VmInventory.overview_data" %>
<html><head><title>Items</title></head><body>
<form runat="server">
<h3><asp:Label ID="BusinessName" runat="server" /> Items</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="sort" runat="server" />
<p>Keyword <asp:TextBox ID="Keyword" runat="server" /> <asp:Button ID="Go" runat="server" Text="Go" OnClick="OnGo" />
Records: <asp:Label ID="TotalRecords" runat="server" /></p>
<asp:DataGrid ID="grid" runat="server" AutoGenerateColumns="false" PageSize="50" AllowSorting="true"
  OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnSortCommand="OnSort" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Barcode" HeaderText="Barcode" SortExpression="Barcode" />
<asp:BoundColumn DataField="Item" HeaderText="Item" SortExpression="Item" />
<asp:BoundColumn DataField="Category" HeaderText="Category" SortExpression="Category" />
<asp:BoundColumn DataField="Price" HeaderText="Price" DataFormatString="{0:F2}" SortExpression="Price" />
<asp:BoundColumn DataField="SupplierPrice" HeaderText="Supplier price" DataFormatString="{0:F2}" SortExpression="SupplierPrice" />
<asp:BoundColumn DataField="Quantity" HeaderText="Quantity" SortExpression="Quantity" />
<asp:BoundColumn DataField="TaxCategory" HeaderText="Tax category" SortExpression="TaxCategory" />
<asp:BoundColumn DataField="TaxAmount" HeaderText="Tax" DataFormatString="{0:F2}" SortExpression="TaxAmount" />
<asp:ButtonColumn Text="View" CommandName="View" />
<asp:ButtonColumn Text="Edit" CommandName="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
