<%@ Page Language="C#" Inherits="VmInformationCenter.search_open2" %>
<html><head><title>Topic</title><%= License %></head><body><form runat="server">
<p>Topic <asp:TextBox id="Title" ReadOnly="true" runat="server" /></p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="20" Columns="80" ReadOnly="true" runat="server" /></p>
<p><asp:Button id="Reply" Text="Reply" OnClick="OnReply" runat="server" /> <a href="search2.aspx">Topics</a></p>
</form></body></html>
