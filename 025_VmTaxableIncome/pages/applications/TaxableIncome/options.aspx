<%@ Page Language="C#" Inherits="VmTaxableIncome.options" %>
<html><head><title>Options</title><%= License %></head>
<body><form runat="server">
<h3>Options</h3>
<p>The financial year starts in <asp:DropDownList id="first_month" runat="server">
<asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem>
</asp:DropDownList></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
