<%@ Page Language="C#" Inherits="DaldaTra.detail_depreciation" %>
<html><head><title>Depreciation</title></head>
<body><%= License %><form runat="server">
<h3>Depreciation <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>Year <asp:DropDownList id="DA3" AutoPostBack="true" OnSelectedIndexChanged="OnYearChanged" runat="server" /></p>
<input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnSortCommand="OnSort" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:BoundColumn DataField="Open" HeaderText="Open" SortExpression="Open" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Decline" HeaderText="Decline" SortExpression="Decline" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Close" HeaderText="Close" SortExpression="Close" DataFormatString="{0:F2}" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns></asp:DataGrid>
<p>TotalRecords <asp:Label id="TotalRecords" runat="server" /> StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>
<p>TotalAmount <asp:Label id="TotalAmount" runat="server" /></p>

</form></body></html>
