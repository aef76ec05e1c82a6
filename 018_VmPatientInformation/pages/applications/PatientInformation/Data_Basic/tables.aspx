<%@ Page Language="C#" Inherits="IXRANEX.CategoryList" %>
<html><head><title>Departments searched for related records (Category/Department)</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="pid" value="100952" runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" />
<p>Departments searched for related records (Category/Department), one a line</p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="12" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
