<%@ Page Language="C#" Inherits="VmInformationCenter.banner" %>
<html><head><%= ScriptBlock %></head>
<body><form runat="server"><input type="hidden" id="hrs" runat="server" />
<%= HttpUtility.HtmlEncode(Request.QueryString["a"] + " / " + Request.QueryString["b"]) %></form>
<script type="text/javascript">
if (Logout == 1) top.location = '../../../logging/Logout.aspx';
else if (Post >= 0) {
  top.frames['treemenu'].location = 'treemenu.aspx';
  top.frames['main'].location = Type == 1 ? '../search/search2.aspx' : '../search/search1.aspx';
}
</script></body></html>
