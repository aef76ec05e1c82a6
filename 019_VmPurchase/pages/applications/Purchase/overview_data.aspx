<%@ Page Language="C#" Inherits="VmPurchase.overview_data" %>
<html><head><title>Purchases</title></head><body>
<form runat="server">
<h3>Purchases</h3>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="sort" runat="server" />
<input type="hidden" id="dt1" runat="server" /><input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="del" runat="server" value="Delete this purchase and take its items out of stock again?" />
<p><asp:Button ID="Today" runat="server" Text="Today" OnClick="OnToday" /> <asp:Button ID="Yesterday" runat="server" Text="Yesterday" OnClick="OnYesterday" />
<asp:Button ID="Last3" runat="server" Text="Last 3 days" OnClick="OnLast3" /> <asp:Button ID="Last7" runat="server" Text="Last 7 days" OnClick="OnLast7" />
<asp:Button ID="Last30" runat="server" Text="Last 30 days" OnClick="OnLast30" /> <asp:Button ID="All" runat="server" Text="All" OnClick="OnAll" /></p>
<p>From <asp:DropDownList ID="DA3" runat="server" /><asp:DropDownList ID="DA2" runat="server" /><asp:DropDownList ID="DA1" runat="server" />
to <asp:DropDownList ID="DB3" runat="server" /><asp:DropDownList ID="DB2" runat="server" /><asp:DropDownList ID="DB1" runat="server" />
<asp:Button ID="Period" runat="server" Text="Period" OnClick="OnPeriod" /></p>
<p>Keyword <asp:TextBox ID="Keyword" runat="server" /> <asp:Button ID="Go" runat="server" Text="Go" OnClick="OnGo" /></p>
<p><asp:Label ID="StartDate" runat="server" /> - <asp:Label ID="EndDate" runat="server" />: <asp:Label ID="TotalRecords" runat="server" /> records</p>
<asp:DataGrid ID="grid" runat="server" AutoGenerateColumns="false" PageSize="50" AllowSorting="true"
  OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnSortCommand="OnSort" OnItemDataBound="Item_Bound_1">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" SortExpression="DDate" />
<asp:BoundColumn DataField="Title" HeaderText="Purchase" SortExpression="Title" />
<asp:ButtonColumn Text="View" CommandName="View" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" />
</Columns>
</asp:DataGrid>
</form></body></html>
