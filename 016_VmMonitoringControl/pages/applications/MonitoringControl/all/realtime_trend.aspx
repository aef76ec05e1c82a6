<%@ Page Language="C#" Inherits="VmMonitoringControl.all_realtime_trend" %>
<html><head><title>Realtime trends</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<h4>Realtime trends</h4>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /> <asp:Button id="Refresh" Text="Refresh" OnClick="OnRefresh" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="ServerPort" HeaderText="ServerPort" SortExpression="ServerPort" />
<asp:BoundColumn DataField="ScanTime" HeaderText="ScanTime" SortExpression="ScanTime" />
<asp:BoundColumn DataField="YMax" HeaderText="YMax" SortExpression="YMax" />
<asp:BoundColumn DataField="YMin" HeaderText="YMin" SortExpression="YMin" />
<asp:BoundColumn DataField="YFormat" HeaderText="YFormat" SortExpression="YFormat" />
<asp:BoundColumn DataField="XFormat" HeaderText="XFormat" SortExpression="XFormat" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
