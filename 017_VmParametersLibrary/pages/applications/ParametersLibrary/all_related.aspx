<%@ Page Language="C#" Inherits="VmParametersLibrary.all_related" %>
<html><head><title>Tests with this parameter set</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>Tests with <asp:Label id="MessageName" runat="server" />: <asp:Label id="Total" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="PID" HeaderText="PID" />
<asp:BoundColumn DataField="Department" HeaderText="Department" SortExpression="Department" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:ButtonColumn CommandName="View" Text="View" />
</Columns>
</asp:DataGrid>
</form></body></html>
