<%@ Page Language="C#" Inherits="VmAdministration.user" %>
<html><head><title>Users</title></head>
<body><form runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20"
 OnEditCommand="OnEdit" OnCancelCommand="OnCancel" OnUpdateCommand="OnUpdate" OnItemCommand="OnCommand"
 OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="ID" ReadOnly="true" />
<asp:BoundColumn DataField="Password" HeaderText="Password" />
<asp:BoundColumn DataField="Read" HeaderText="Read" />
<asp:BoundColumn DataField="Post" HeaderText="Post" />
<asp:BoundColumn DataField="Username" HeaderText="Username" ReadOnly="true" />
<asp:BoundColumn DataField="UserInformation" HeaderText="Information" ReadOnly="true" />
<asp:EditCommandColumn EditText="Edit" UpdateText="Update" CancelText="Cancel" />
<asp:ButtonColumn CommandName="Modify" Text="Modify" />
<asp:ButtonColumn CommandName="Delete" Text="Delete" />
</Columns>
</asp:DataGrid>
<asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" />
</form></body></html>
