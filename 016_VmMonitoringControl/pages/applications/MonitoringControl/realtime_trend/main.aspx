<%@ Page Language="C#" Inherits="VmMonitoringControl.realtime_trend_main" %>
<html><head><title>Realtime trend</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p><asp:Label id="LineLabel" runat="server" /></p>
<%= js %>
</form></body></html>
