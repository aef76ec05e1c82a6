<%@ Page Language="C#" Inherits="VmFamilyFinance.income_main" %>
<html><head><title>Income</title></head><body><form runat="server">
<h3>Income</h3>
<p>Title <asp:TextBox id="Title" runat="server" ReadOnly="true" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" ReadOnly="true" /></p>
<p>Date <asp:TextBox id="DT" runat="server" ReadOnly="true" /></p>
<p>Category <asp:TextBox id="Category" runat="server" ReadOnly="true" /></p>
<p>Subcategory <asp:TextBox id="SubCategory" runat="server" ReadOnly="true" /></p>
<p>Amount <asp:TextBox id="Income" runat="server" ReadOnly="true" /></p>
<p>Invoice link <asp:TextBox id="InvoiceLink" runat="server" ReadOnly="true" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" ReadOnly="true" /></p>
<p><asp:Button id="Invoice" Text="Invoice" OnClick="OnInvoice" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
