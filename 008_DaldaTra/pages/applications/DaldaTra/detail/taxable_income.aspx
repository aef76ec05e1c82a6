<%@ Page Language="C#" Inherits="DaldaTra.detail_taxable_income" %>
<html><head><title>Taxable income</title></head>
<body><%= License %><form runat="server">
<h3>Taxable income <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /> <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnSortCommand="OnSort" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="DDate" HeaderText="Year" SortExpression="DDate" />
<asp:BoundColumn DataField="Receipt" HeaderText="Receipt" SortExpression="Receipt" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Payment" HeaderText="Payment" SortExpression="Payment" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Depreciation" HeaderText="Depreciation" SortExpression="Depreciation" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="TaxableIncome" HeaderText="Taxable income" SortExpression="TaxableIncome" DataFormatString="{0:F2}" />
</Columns></asp:DataGrid>
<p>TotalRecords <asp:Label id="TotalRecords" runat="server" /> StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>

</form></body></html>
