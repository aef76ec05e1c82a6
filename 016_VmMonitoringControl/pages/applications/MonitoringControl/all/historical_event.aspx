<%@ Page Language="C#" Inherits="VmMonitoringControl.all_historical_event" %>
<html><head><title>Historical event logs</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<h4>Historical event logs</h4>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /> <asp:Button id="Refresh" Text="Refresh" OnClick="OnRefresh" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="TimeFormat" HeaderText="TimeFormat" SortExpression="TimeFormat" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
