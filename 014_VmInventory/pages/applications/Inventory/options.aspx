<%@ Page Language="C#" Inherits="VmInventory.options" %>
<html><head><title>Inventory options</title></head><body><%= License %>
<form runat="server">
<h3>Inventory options</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="mod" runat="server" value="Successfully modified." />
<p>Supplier department (Category/Department) <asp:TextBox ID="Supplier" runat="server" /></p>
<asp:Button ID="Submit" runat="server" Text="Submit" OnClick="OnSubmit" /> <asp:Label ID="Msg" runat="server" />
<p>Lists: <a href="itemcategory.aspx">item categories</a> · <a href="taxcategory.aspx">tax categories</a> · <a href="taxrate.aspx">tax rates</a></p>
</form></body></html>
