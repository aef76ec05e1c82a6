<%@ Page Language="C#" Inherits="DaldaTra.options" %>
<html><head><title>Options</title></head>
<body><%= License %><form runat="server">
<h3>Options <asp:Label id="TAdj" runat="server" /></h3>
<p>Financial year starts in month <asp:DropDownList id="first_month" runat="server"><asp:ListItem Value="7">7 (July)</asp:ListItem><asp:ListItem Value="1">1 (January)</asp:ListItem></asp:DropDownList></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" />
</form></body></html>
