<%@ Page Language="C#" Inherits="VmTaxableIncome.income_main" %>
<html><head><title>Income</title><%= License %></head>
<body><form runat="server">
<h3>Income</h3>
<p>Title <asp:TextBox id="Title" ReadOnly="true" runat="server" /> Directory <asp:TextBox id="DirectoryTree" ReadOnly="true" runat="server" /></p>
<p>Date <asp:TextBox id="DT" ReadOnly="true" runat="server" /></p>
<p>Category <asp:TextBox id="IncomeCategory" ReadOnly="true" runat="server" /></p>
<p>Amount <asp:TextBox id="IncomeAmount" ReadOnly="true" runat="server" /> Tax <asp:TextBox id="TaxAmount" ReadOnly="true" runat="server" /></p>
<p>Invoice <asp:TextBox id="InvoiceLink" runat="server" /> <asp:Button id="Invoice" Text="Open" OnClick="OnInvoice" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
