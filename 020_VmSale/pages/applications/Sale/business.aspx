<%@ Page Language="C#" Inherits="IXRANEX.system_information" %>
<html><head><title>Business details</title></head><body>
<form runat="server">
<h3>Business details (on receipts)</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="sys" runat="server" value="51" />
<input type="hidden" id="mod" runat="server" value="Successfully modified." />
<table>
<tr><td>Business name</td><td><asp:TextBox ID="BusinessName" runat="server" /></td></tr>
<tr><td>Address</td><td><asp:TextBox ID="Address" runat="server" /></td></tr>
<tr><td>Telephone</td><td><asp:TextBox ID="Telephone" runat="server" /></td></tr>
<tr><td>Fax</td><td><asp:TextBox ID="Fax" runat="server" /></td></tr>
<tr><td>E-mail</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
<tr><td>Website</td><td><asp:TextBox ID="Website" runat="server" /></td></tr>
</table>
<asp:Button ID="Submit" runat="server" Text="Submit" OnClick="OnSubmit" /> <asp:Label ID="Msg" runat="server" />
</form></body></html>
