<%@ Page Language="C#" Inherits="DaldaTra.detail_all" %>
<html><head><title>Receipts and payments</title></head>
<body><%= License %><form runat="server">
<h3>Receipts and payments <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /> <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /> <asp:Button id="PrintAll" Text="Print all" OnClick="OnPrintAll" runat="server" /></p>
<%= js %>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnSortCommand="OnSort" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" SortExpression="DDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="Category" HeaderText="Category" SortExpression="Category" />
<asp:BoundColumn DataField="TaxCategory" HeaderText="Tax category" SortExpression="TaxCategory" />
<asp:BoundColumn DataField="Other" HeaderText="Other" SortExpression="Other" />
<asp:BoundColumn DataField="Receipt" HeaderText="Receipt" SortExpression="Receipt" />
<asp:BoundColumn DataField="Payment" HeaderText="Payment" SortExpression="Payment" />
<asp:BoundColumn DataField="Tax" HeaderText="GST" SortExpression="Tax" />
<asp:BoundColumn DataField="Private" HeaderText="Private" SortExpression="Private" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns></asp:DataGrid>
<p>TotalRecords <asp:Label id="TotalRecords" runat="server" /> StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>
<p>TotalR <asp:Label id="TotalR" runat="server" /> TotalP <asp:Label id="TotalP" runat="server" /> TotalPri1 <asp:Label id="TotalPri1" runat="server" /> TotalB <asp:Label id="TotalB" runat="server" /></p>
<p>TaxR <asp:Label id="TaxR" runat="server" /> TaxP <asp:Label id="TaxP" runat="server" /> TotalPri2 <asp:Label id="TotalPri2" runat="server" /> TaxB <asp:Label id="TaxB" runat="server" /> LastB <asp:Label id="LastB" runat="server" /></p>

</form></body></html>
