<%@ Page Language="C#" Inherits="VmIOServices.IOServerPort" %>
<html><head><title>I/O server port</title><%= ServerPort %></head><body><form runat="server">
<script type="text/javascript">document.write("I/O server port: " + ServerPort)</script>
</form></body></html>
