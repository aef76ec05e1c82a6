<%@ Page Language="C#" Inherits="VmInventory.limited1" %>
<html><head><title>Item</title></head><body><%= License %>
<form runat="server">
<h3>Item</h3> <asp:Label ID="Dept" runat="server" />
<p>Title <asp:TextBox ID="Title" runat="server" ReadOnly="true" /> Directory <asp:TextBox ID="DirectoryTree" runat="server" ReadOnly="true" /></p>
<input type="hidden" id="step" runat="server" value="0" />
<table>
<tr><td>Barcode</td><td><asp:TextBox ID="Barcode" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Item</td><td><asp:TextBox ID="Item" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Item category</td><td><asp:TextBox ID="ItemCategory" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Tax category</td><td><asp:TextBox ID="TaxCategory" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Price</td><td><asp:TextBox ID="Price" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Tax amount</td><td><asp:TextBox ID="TaxAmount" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Quantity</td><td><asp:TextBox ID="Quantity" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Alert at</td><td><asp:TextBox ID="Alert" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Supplier price</td><td><asp:TextBox ID="SupplierPrice" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Supplier</td><td><asp:TextBox ID="SupplierName" runat="server" ReadOnly="true" />
<input type="hidden" id="spl_id" runat="server" /><input type="hidden" id="spl_nm" runat="server" />
<asp:Button ID="SupplierDetail" runat="server" Text="Detail" OnClick="OnSupplierDetail" /></td></tr>
<tr><td>Other</td><td><asp:TextBox ID="OtherInfo" runat="server" TextMode="MultiLine" ReadOnly="true" /></td></tr>
</table>
</form></body></html>
