<%@ Page Language="C#" Inherits="VmAdministration.department" %>
<html><head><title>Departments</title></head>
<body><form runat="server">
<input type="hidden" id="sort" runat="server" />
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="AutoID" HeaderText="ID" />
<asp:BoundColumn DataField="Category" HeaderText="Category" SortExpression="Category" />
<asp:BoundColumn DataField="Department" HeaderText="Department" SortExpression="Department" />
<asp:BoundColumn DataField="Type" HeaderText="Forum" />
<asp:BoundColumn DataField="IndividualProtect" HeaderText="Individual" />
<asp:BoundColumn DataField="GroupProtect" HeaderText="Group" />
<asp:ButtonColumn CommandName="Modify" Text="Modify" />
<asp:ButtonColumn CommandName="Delete" Text="Delete" />
</Columns>
</asp:DataGrid>
<asp:Label id="Msg" runat="server" />
<asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" />
</form></body></html>
