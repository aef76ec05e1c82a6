<%@ Page Language="C#" Inherits="VmPurchase.options" %>
<html><head><title>Purchase options</title></head><body><%= License %>
<form runat="server">
<h3>Purchase options</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="mod" runat="server" value="Successfully modified." />
<p>Inventory department (Category/Department) <asp:TextBox ID="Inventory" runat="server" /></p>
<p>Supplier department (Category/Department) <asp:TextBox ID="Supplier" runat="server" /></p>
<asp:Button ID="Submit" runat="server" Text="Submit" OnClick="OnSubmit" /> <asp:Label ID="Msg" runat="server" />
</form></body></html>
