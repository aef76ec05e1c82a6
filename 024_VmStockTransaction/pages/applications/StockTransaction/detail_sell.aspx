<%@ Page Language="C#" Inherits="VmStockTransaction.detail_sell" %>
<html><head><title>Sells</title></head><body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /></p>
<p><asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Yesterday" Text="Yesterday" OnClick="OnYesterday" runat="server" />
<asp:Button id="Last3" Text="Last 3 days" OnClick="OnLast3" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" />
<asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p>Sells, <asp:Label id="StartDate" runat="server" /> to <asp:Label id="EndDate" runat="server" /> &middot; total <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSortCommand="OnSort" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" SortExpression="ID" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" SortExpression="DDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Symbol" HeaderText="Symbol" SortExpression="Symbol" />
<asp:BoundColumn DataField="SName" HeaderText="Name" SortExpression="SName" />
<asp:BoundColumn DataField="Price" HeaderText="Price" SortExpression="Price" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Quantity" HeaderText="Quantity" SortExpression="Quantity" />
<asp:BoundColumn DataField="Expenses" HeaderText="Expenses" SortExpression="Expenses" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Sum" HeaderText="Sum" SortExpression="Sum" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Other" HeaderText="Other" SortExpression="Other" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="dt1" runat="server" />
<input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="sort" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
