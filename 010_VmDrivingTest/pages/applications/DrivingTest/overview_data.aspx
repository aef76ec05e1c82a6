<%@ Page Language="C#" Inherits="VmDrivingTest.overview_data" %>
<html><head><title>Driving tests</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /> <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" SortExpression="DDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="Current" HeaderText="Current" SortExpression="Current" />
<asp:ButtonColumn DataTextField="Patient" HeaderText="Patient" CommandName="Patient" />
<asp:ButtonColumn DataTextField="Stuff" HeaderText="Staff" CommandName="Stuff1" />
<asp:BoundColumn DataField="Chicane" HeaderText="Chicane" />
<asp:BoundColumn DataField="Straight" HeaderText="Straight" />
<asp:BoundColumn DataField="TotalTime" HeaderText="Total time" />
<asp:BoundColumn DataField="Seed" HeaderText="Seed" />
<asp:BoundColumn DataField="Truck" HeaderText="Trucks" />
<asp:BoundColumn DataField="Drive" HeaderText="Drive" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
<p>From <asp:Label id="StartDate" runat="server" /> to <asp:Label id="EndDate" runat="server" />: <asp:Label id="Total" runat="server" /> tests</p>
</form></body></html>
