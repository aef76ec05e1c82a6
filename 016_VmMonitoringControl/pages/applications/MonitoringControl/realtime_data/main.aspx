<%@ Page Language="C#" Inherits="VmMonitoringControl.realtime_data_main" %>
<html><head><title>Realtime data panel</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Value" HeaderText="Value" />
<asp:BoundColumn DataField="Edit" HeaderText="Edit" />
<asp:BoundColumn DataField="Description" HeaderText="Description" />
<asp:BoundColumn DataField="Controller" HeaderText="Controller" />
<asp:BoundColumn DataField="Point" HeaderText="Point" />
<asp:BoundColumn DataField="Type" HeaderText="Type" />
<asp:BoundColumn DataField="Precision" HeaderText="Precision" />
</Columns>
</asp:DataGrid>
<%= js %>
</form></body></html>
