<%@ Page Language="C#" Inherits="VmInformationCenter.contents" %>
<html><head><style>.child1 { display: none; margin-left: 8px; }</style>
<script type="text/javascript">
function expandIt(id) { var d = document.getElementById(id); d.style.display = d.style.display == 'block' ? 'none' : 'block'; }
function expandIt0(id) { expandIt(id); }
function todo(category, department) {
  top.frames['banner'].location = 'banner.aspx?a=' + encodeURIComponent(category) + '&b=' + encodeURIComponent(department);
}
</script></head>
<body><%= index %></body></html>
