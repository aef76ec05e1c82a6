<%@ Page Language="C#" Inherits="VmAdministration.ioservices" %>
<html><head><title>I/O services</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="mod" value="Successfully modified; the I/O server restarts." runat="server" />
<p>Line 1: the I/O server's port. Then one controller a line: id;ip;port;relink ms;data (1/0);alarm (1/0)</p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="12" Columns="60" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p><a href="iostatus.aspx">I/O status</a> <a href="default.aspx">Administration</a></p>
</form></body></html>
