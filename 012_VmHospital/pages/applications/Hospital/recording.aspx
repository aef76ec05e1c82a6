<%@ Page Language="C#" Inherits="VmHospital.recording" %>
<html><head><title>Bed monitor</title><%= License %><%= js %></head><body><form runat="server">
<p>Bed <asp:Label id="TL" runat="server" /></p>
</form></body></html>
