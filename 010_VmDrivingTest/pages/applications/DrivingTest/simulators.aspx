<%@ Page Language="C#" Inherits="IXRANEX.CategoryList" %>
<html><head><title>Simulators, one a line</title></head>
<body><form runat="server">
<h3>Simulators, one a line</h3>
<input type="hidden" id="pid" value="100851" runat="server" /><input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><p><asp:TextBox id="Information" TextMode="MultiLine" Rows="10" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
