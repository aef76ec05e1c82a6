<%@ Page Language="C#" Inherits="VmParametersLibrary.overview_data" %>
<html><head><title>Parameter sets</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /> Total <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="Chicane" HeaderText="Chicane" />
<asp:BoundColumn DataField="Straight" HeaderText="Straight" />
<asp:BoundColumn DataField="TotalTime" HeaderText="Total time" />
<asp:BoundColumn DataField="Seed" HeaderText="Seed" />
<asp:BoundColumn DataField="Truck" HeaderText="Trucks" />
<asp:BoundColumn DataField="Drive" HeaderText="Drive" />
<asp:BoundColumn DataField="AdditionalInformation" HeaderText="Other information" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
