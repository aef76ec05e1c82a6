<%@ Page Language="C#" Inherits="DaldaTra.sys_low_value_pool" %>
<html><head><title>Low-value pool settings</title></head>
<body><%= License %><form runat="server">
<h3>Low-value pool settings <asp:Label id="TAdj" runat="server" /></h3>
<p>First year <asp:TextBox id="FirstYear" runat="server" /></p><p>Opening amount <asp:TextBox id="Amount" runat="server" /></p><p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" />
</form></body></html>
