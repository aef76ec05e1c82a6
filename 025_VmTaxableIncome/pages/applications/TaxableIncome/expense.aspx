<%@ Page Language="C#" Inherits="VmTaxableIncome.expense_main" %>
<html><head><title>Expense</title><%= License %></head>
<body><form runat="server">
<h3>Expense</h3>
<p>Title <asp:TextBox id="Title" ReadOnly="true" runat="server" /> Directory <asp:TextBox id="DirectoryTree" ReadOnly="true" runat="server" /></p>
<p>Date <asp:TextBox id="DT" ReadOnly="true" runat="server" /></p>
<p>Category <asp:TextBox id="ExpenseCategory" ReadOnly="true" runat="server" /></p>
<p>Amount <asp:TextBox id="ExpenseAmount" ReadOnly="true" runat="server" /> Private use <asp:TextBox id="Private" ReadOnly="true" runat="server" /></p>
<p>Invoice <asp:TextBox id="InvoiceLink" runat="server" /> <asp:Button id="Invoice" Text="Open" OnClick="OnInvoice" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
