<%@ Page Language="C#" Inherits="VmInformationCenter.HeaderScriptPage" %>
<html><head><%= ScriptBlock %></head>
<body><b>Information Center</b> <script type="text/javascript">document.write(' - ' + g_LoginName + ' (' + g_Company + ')');</script>
 <a href="../../../logging/Logout.aspx" target="_top">Sign out</a></body></html>
