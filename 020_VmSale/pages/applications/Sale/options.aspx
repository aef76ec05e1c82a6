<%@ Page Language="C#" Inherits="VmSale.options" %>
<html><head><title>Sale options</title></head><body><%= License %>
<form runat="server">
<h3>Sale options</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="mod" runat="server" value="Successfully modified." />
<p>Inventory department (Category/Department) <asp:TextBox ID="Inventory" runat="server" /></p>
<p>Customer department (Category/Department) <asp:TextBox ID="Custom" runat="server" /></p>
<asp:Button ID="Submit" runat="server" Text="Submit" OnClick="OnSubmit" /> <asp:Label ID="Msg" runat="server" />
<p><a href="business.aspx">Business details</a></p>
</form></body></html>
