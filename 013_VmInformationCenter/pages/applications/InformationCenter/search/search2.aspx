<%@ Page Language="C#" Inherits="VmInformationCenter.search" %>
<html><head><title>Forum</title><%= License %>
<script type="text/javascript">window.onload = function () { if (top.g_Refresh == 1) { top.g_Refresh = 0; document.getElementById('Refresh').click(); } };</script></head>
<body><form runat="server">
<input type="hidden" id="visit" runat="server" /><input type="hidden" id="author" runat="server" /><input type="hidden" id="date" runat="server" /><input type="hidden" id="keytxt" runat="server" /><input type="hidden" id="hTitle" runat="server" /><input type="hidden" id="hKeyword" runat="server" /><input type="hidden" id="hContent" runat="server" /><input type="hidden" id="sort" runat="server" /><input type="hidden" id="del" value="Delete this topic?" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /><asp:TextBox id="Keyword" Visible="false" runat="server" /> Content <asp:TextBox id="Content" runat="server" />
<asp:Button id="Go" Text="Search" OnClick="OnGo" runat="server" /> <asp:Button id="Refresh" Text="Refresh" OnClick="OnRefresh" runat="server" />
<asp:Button id="Add" Text="New topic" OnClick="OnAdd" runat="server" /> Topics: <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:ButtonColumn CommandName="Open" DataTextField="Title" HeaderText="Topic" SortExpression="Title" />
<asp:BoundColumn DataField="Author" HeaderText="Author" SortExpression="Author" />
<asp:BoundColumn DataField="DateTime" HeaderText="Last post" SortExpression="DateTime" />
<asp:BoundColumn DataField="Visit" HeaderText="Visit" SortExpression="Visit" />
<asp:BoundColumn DataField="Reply" HeaderText="Replies" />
<asp:ButtonColumn CommandName="Delete" Text="Delete" />
</Columns>
</asp:DataGrid>
</form></body></html>
