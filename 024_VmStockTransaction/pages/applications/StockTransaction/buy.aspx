<%@ Page Language="C#" Inherits="VmStockTransaction.buy_main" %>
<html><head><title>A buy</title></head><body><form runat="server">
<h3>A buy</h3>
<p>Title <asp:TextBox id="Title" runat="server" ReadOnly="true" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" ReadOnly="true" /></p>
<p>Date <asp:TextBox id="DT" runat="server" ReadOnly="true" /></p>
<p>Symbol <asp:TextBox id="Symbol" runat="server" ReadOnly="true" /></p>
<p>Stock name <asp:TextBox id="StockName" runat="server" ReadOnly="true" /></p>
<p>Price <asp:TextBox id="Price" runat="server" ReadOnly="true" /></p>
<p>Quantity <asp:TextBox id="Quantity" runat="server" ReadOnly="true" /></p>
<p>Expense <asp:TextBox id="Expense" runat="server" ReadOnly="true" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" ReadOnly="true" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
