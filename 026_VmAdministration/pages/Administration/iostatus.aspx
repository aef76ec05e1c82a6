<%@ Page Language="C#" Inherits="VmAdministration.iostatus" %>
<html><head><title>I/O status</title></head><body><form runat="server">
<p>I/O server port <asp:Label id="ServerPort" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="ControllerName" HeaderText="Controller" />
<asp:BoundColumn DataField="IP" HeaderText="IP" />
<asp:BoundColumn DataField="Port" HeaderText="Port" />
<asp:BoundColumn DataField="Relink" HeaderText="Relink" />
<asp:BoundColumn DataField="DataCH" HeaderText="Data" />
<asp:BoundColumn DataField="AlarmCH" HeaderText="Alarm" />
<asp:BoundColumn DataField="Online" HeaderText="Online" />
</Columns>
</asp:DataGrid>
<p><a href="ioservices.aspx">I/O services</a> <a href="default.aspx">Administration</a></p>
</form></body></html>
