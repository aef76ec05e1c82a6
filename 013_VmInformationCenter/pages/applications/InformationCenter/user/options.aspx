<%@ Page Language="C#" Inherits="VmInformationCenter.user_options" %>
<html><head><title>My options</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" />
<p>Rows per page <asp:TextBox id="GridPageSize" Columns="4" runat="server" /></p>
<p>Columns of my links <asp:TextBox id="Columns" Columns="4" runat="server" /> (<a href="link.aspx">My links</a>)</p>
<p>Show <asp:CheckBox id="Visit" Text="Visits" runat="server" /> <asp:CheckBox id="Author" Text="Author" runat="server" /> <asp:CheckBox id="Date" Text="Date" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
