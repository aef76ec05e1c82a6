<%@ Page Language="C#" Inherits="VmTaxableIncome.detail_all" %>
<html><head><title>Income and expenses</title><%= License %></head>
<body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /> Income and expenses: <asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" />
<asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" />
<asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" OnPageIndexChanged="ChangePage" OnItemCommand="OnCommand" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Title" HeaderText="Title" />
<asp:BoundColumn DataField="Category" HeaderText="Category" />
<asp:BoundColumn DataField="Income" HeaderText="Income" />
<asp:BoundColumn DataField="Expenses" HeaderText="Expenses" />
<asp:BoundColumn DataField="Tax" HeaderText="Tax" />
<asp:BoundColumn DataField="Other" HeaderText="Other" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
<p>Income <asp:Label id="TotalR" runat="server" /> Expenses <asp:Label id="TotalP" runat="server" /> Balance <asp:Label id="TotalB" runat="server" /> Tax <asp:Label id="TaxP" runat="server" /></p>
<input type="hidden" id="sort" runat="server" />
<input type="hidden" id="dt1" runat="server" />
<input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
