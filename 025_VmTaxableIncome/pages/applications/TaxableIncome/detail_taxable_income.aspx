<%@ Page Language="C#" Inherits="VmTaxableIncome.detail_taxable_income" %>
<html><head><title>Taxable income</title><%= License %></head>
<body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /> Taxable income: <asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" OnPageIndexChanged="ChangePage" OnItemCommand="OnCommand" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="DDate" HeaderText="Year" />
<asp:BoundColumn DataField="Receipt" HeaderText="Income" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Payment" HeaderText="Expenses" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="Depreciation" HeaderText="Depreciation" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="TaxableIncome" HeaderText="Taxable income" DataFormatString="{0:F2}" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="sort" runat="server" />
<input type="hidden" id="dt1" runat="server" />
<input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
