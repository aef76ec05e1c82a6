<%@ Page Language="C#" Inherits="VmBudgetControl.receipt_main" %>
<html><head><title>Receipt</title></head><body><form runat="server">
<h3>Receipt</h3>
<p>Title <asp:TextBox id="Title" runat="server" ReadOnly="true" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" ReadOnly="true" /></p>
<p>Date <asp:TextBox id="DT" runat="server" ReadOnly="true" /></p>
<p>Project <asp:TextBox id="ProjectCategory" runat="server" ReadOnly="true" /></p>
<p>Category <asp:TextBox id="Category" runat="server" ReadOnly="true" /></p>
<p>Amount <asp:TextBox id="Amount" runat="server" ReadOnly="true" /></p>
<p>Invoice link <asp:TextBox id="InvoiceLink" runat="server" ReadOnly="true" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" ReadOnly="true" /></p>
<p><asp:Button id="Invoice" Text="Invoice" OnClick="OnInvoice" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
