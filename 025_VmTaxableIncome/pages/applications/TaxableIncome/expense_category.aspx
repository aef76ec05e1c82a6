<%@ Page Language="C#" Inherits="IXRANEX.CategoryList" %>
<html><head><title>Expense categories</title></head>
<body><form runat="server">
<h3>Expense categories (one a line)</h3>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="10" Columns="40" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="pid" value="101152" runat="server" />
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
