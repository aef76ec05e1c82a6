<%@ Page Language="C#" Inherits="VmAdministration.plug_grid" %>
<html><head><title>Plug-in links</title></head>
<body><form runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20"
 OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Category" HeaderText="Category" />
<asp:BoundColumn DataField="Name" HeaderText="Name" />
<asp:BoundColumn DataField="Link" HeaderText="Link" />
<asp:ButtonColumn CommandName="Modify" Text="Modify" />
<asp:ButtonColumn CommandName="Delete" Text="Delete" />
</Columns>
</asp:DataGrid>
<asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" />
</form></body></html>
