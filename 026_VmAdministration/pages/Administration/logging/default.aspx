<%@ Page Language="C#" %>
<html><head><title>Login log</title></head>
<frameset cols="320,*"><frame name="left" src="left.aspx" /><frame name="right" src="about:blank" /></frameset></html>
