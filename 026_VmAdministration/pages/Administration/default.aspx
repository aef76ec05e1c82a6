<%@ Page Language="C#" %>
<html><head><title>Administration</title></head>
<body><h1>Administration</h1><ul>
<li><a href="user/user.aspx">Users</a></li>
<li><a href="department/department.aspx">Departments</a></li>
<li><a href="plug/grid.aspx">Plug-in links</a></li>
<li><a href="ioservices.aspx">I/O services</a></li>
<li><a href="iostatus.aspx">I/O status</a></li>
<li><a href="logging/default.aspx">Login log</a></li>
<li><a href="../logging/Logout.aspx">Sign out</a></li>
</ul></body></html>
