<%@ Page Language="C#" Inherits="VmStockTransaction.onhand" %>
<html><head><title>Holdings</title></head><body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p>Holdings &middot; total <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSortCommand="OnSort" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="Symbol" HeaderText="Symbol" SortExpression="Symbol" />
<asp:BoundColumn DataField="SName" HeaderText="Name" SortExpression="SName" />
<asp:BoundColumn DataField="Quantity" HeaderText="Quantity" SortExpression="Quantity" />
<asp:BoundColumn DataField="Sum" HeaderText="Sum" SortExpression="Sum" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Other" HeaderText="Other" SortExpression="Other" />
<asp:TemplateColumn />
</Columns>
</asp:DataGrid>
<input type="hidden" id="sort" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
