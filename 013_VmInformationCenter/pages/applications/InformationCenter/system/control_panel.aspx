<%@ Page Language="C#" Inherits="IXRANEX.control_panel" %>
<html><head><title>Discussion</title></head><body><form runat="server">
<input type="hidden" id="prj_id" value="VM Information Center" runat="server" />
<p>Discussion: your message to the administrator</p>
<p><asp:TextBox id="DiscussionMsg" TextMode="MultiLine" Rows="10" Columns="60" runat="server" /></p>
<p><asp:Button id="SubmitDiscussion" Text="Submit" OnClick="OnSubmitDiscussion" runat="server" /> <asp:Label id="MsgD" runat="server" /></p>
</form></body></html>
