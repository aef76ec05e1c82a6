<%@ Page Language="C#" Inherits="VmInformationCenter.treemenu" %>
<html><head><script type="text/javascript" src="../../../scripts/treemenu.js"></script>
<script type="text/javascript">
function open_dir(keyword) { top.frames['main'].location = '../search/search1.aspx?Keyword=' + encodeURIComponent(keyword); }
</script></head>
<body><form runat="server"><input type="hidden" id="dir" value="Directory" runat="server" /></form>
<%= ScriptBlock %>
<script type="text/javascript">document.write(drawTree(foldersTree));</script></body></html>
