<%@ Page Language="C#" Inherits="IXRANEX.CategoryList" %>
<html><head><title>Tax rates (one a line, such as 10%)</title></head><body>
<form runat="server">
<h3>Tax rates (one a line, such as 10%)</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="pid" runat="server" value="101753" />
<input type="hidden" id="mod" runat="server" value="Successfully modified." />
<asp:TextBox ID="Information" runat="server" TextMode="MultiLine" Rows="12" Columns="40" /><br />
<asp:Button ID="Modify" runat="server" Text="Modify" OnClick="OnModify" /> <asp:Label ID="Msg" runat="server" />
</form></body></html>
