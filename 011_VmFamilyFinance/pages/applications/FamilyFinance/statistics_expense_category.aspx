<%@ Page Language="C#" Inherits="VmFamilyFinance.statistics_expense_category" %>
<html><head><title>Expenses by category</title></head><body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /></p>
<p><asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Yesterday" Text="Yesterday" OnClick="OnYesterday" runat="server" />
<asp:Button id="Last3" Text="Last 3 days" OnClick="OnLast3" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" />
<asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p><asp:Button id="Go" Text="Refresh" OnClick="OnGo" runat="server" /></p>
<p>Expenses by category, <asp:Label id="StartDate" runat="server" /> to <asp:Label id="EndDate" runat="server" /> &middot; total <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" PageSize="20" OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" SortExpression="ID" />
<asp:BoundColumn DataField="Category" HeaderText="Category" SortExpression="Category" />
<asp:BoundColumn DataField="Sum" HeaderText="Sum" SortExpression="Sum" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Percentage" HeaderText="Percentage" SortExpression="Percentage" DataFormatString="{0:F2}" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="dt1" runat="server" /><input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="sort" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
