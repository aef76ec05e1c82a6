<%@ Page Language="C#" Inherits="DaldaTra.book_payments_main" %>
<html><head><title>Payment</title></head>
<body><%= License %><form runat="server">
<h3>Payment <asp:Label id="TAdj" runat="server" /></h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p>
<p>Category <asp:TextBox id="PaymentCategory" runat="server" /></p><p>Method <asp:TextBox id="PaymentMethod" runat="server" /></p><p>Amount <asp:TextBox id="PaymentAmount" runat="server" /></p><p>Tax category <asp:TextBox id="TaxCategory" runat="server" /></p><p>GST <asp:TextBox id="TaxAmount" runat="server" /></p><p><asp:CheckBox id="Capital" Text="Capital" Enabled="false" runat="server" /> Private use % <asp:TextBox id="Private" runat="server" /></p>
<p>Invoice <asp:TextBox id="InvoiceLink" runat="server" /> <asp:Button id="Invoice" Text="Open invoice" OnClick="OnInvoice" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" />
</form></body></html>
