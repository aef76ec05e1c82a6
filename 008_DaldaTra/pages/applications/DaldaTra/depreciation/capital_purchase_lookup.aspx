<%@ Page Language="C#" Inherits="DaldaTra.capital_purchase_lookup" %>
<html><head><title>Capital purchases</title></head>
<body><%= License %><form runat="server">
<h3>Capital purchases <asp:Label id="TAdj" runat="server" /></h3>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="10" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="PDate" HeaderText="Date" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="ItemTitle" HeaderText="Title" />
<asp:ButtonColumn CommandName="Pick" Text="Pick" />
</Columns></asp:DataGrid>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
