<%@ Page Language="C#" Inherits="VmTaxableIncome.capital_purchase_lookup" %>
<html><head><title>Capital purchases</title></head>
<body><form runat="server">
Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" />
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="PDate" HeaderText="Date" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="ItemTitle" HeaderText="Item" />
<asp:ButtonColumn CommandName="Pick" Text="Select" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
