<%@ Page Language="C#" Inherits="VmInformationCenter.search" %>
<html><head><title>Documents</title><%= License %>
<script type="text/javascript">window.onload = function () { if (top.g_Refresh == 1) { top.g_Refresh = 0; document.getElementById('Refresh').click(); } };</script></head>
<body><form runat="server">
<input type="hidden" id="visit" runat="server" /><input type="hidden" id="author" runat="server" /><input type="hidden" id="date" runat="server" /><input type="hidden" id="keytxt" runat="server" /><input type="hidden" id="hTitle" runat="server" /><input type="hidden" id="hKeyword" runat="server" /><input type="hidden" id="hContent" runat="server" /><input type="hidden" id="sort" runat="server" /><input type="hidden" id="del" value="Delete this document?" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /> Keyword <asp:TextBox id="Keyword" runat="server" /> Content <asp:TextBox id="Content" runat="server" />
<asp:Button id="Go" Text="Search" OnClick="OnGo" runat="server" /> <asp:Button id="Refresh" Text="Refresh" OnClick="OnRefresh" runat="server" />
<asp:Button id="Dir" Text="Directory" OnClick="OnDir" runat="server" /> <asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> Documents: <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:ButtonColumn CommandName="Open" DataTextField="Title" HeaderText="Title" SortExpression="Title" />
<asp:ButtonColumn CommandName="Directory" DataTextField="Keyword" HeaderText="Keyword" />
<asp:BoundColumn DataField="Visit" HeaderText="Visit" SortExpression="Visit" />
<asp:BoundColumn DataField="DateTime" HeaderText="Date" SortExpression="DateTime" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Group" HeaderText="Group" />
<asp:BoundColumn DataField="Author" HeaderText="Author" SortExpression="Author" />
<asp:ButtonColumn CommandName="Modify" Text="Modify" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Delete" Text="Delete" />
</Columns>
</asp:DataGrid>
</form></body></html>
