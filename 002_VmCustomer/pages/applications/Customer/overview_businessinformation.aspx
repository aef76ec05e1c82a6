<%@ Page Language="C#" Inherits="VmCustomer.overview_businessinformation" %>
<html><head><title>Customers: businessinformation</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="sort" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> Group <asp:TextBox id="Group" runat="server" /> <asp:DropDownList id="GroupList" AutoPostBack="true" OnSelectedIndexChanged="OnGroupListChange" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundColumn DataField="Group" HeaderText="Group" SortExpression="Group" />
<asp:BoundColumn DataField="CustomerInformation" HeaderText="CustomerInformation" SortExpression="CustomerInformation" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
