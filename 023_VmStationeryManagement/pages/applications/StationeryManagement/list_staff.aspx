<%@ Page Language="C#" Inherits="IXRANEX.CategoryList" %>
<html><head><title>Stationery staff</title></head><body><form runat="server">
<h3>Stationery staff</h3>
<p>One entry a line:</p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="12" Columns="40" runat="server" /></p>
<p><asp:Button id="Modify" Text="Save" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="pid" value="100451" runat="server" />
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
