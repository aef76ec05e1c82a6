<%@ Page Language="C#" %>
<html><head><title>Trial</title></head>
<body><p>The trial of <%= HttpUtility.HtmlEncode(Request.QueryString["app"]) %> has ended.</p></body></html>
