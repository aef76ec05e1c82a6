<%@ Page Language="C#" Inherits="VmTaxableIncome.sys_low_value_pool" %>
<html><head><title>Low value pool</title><%= License %></head>
<body><form runat="server">
<h3>Low value pool</h3>
<p>First year <asp:TextBox id="FirstYear" runat="server" /> Opening amount <asp:TextBox id="Amount" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="max" value="The trial holds at most 50 records in a department." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
