<%@ Page Language="C#" Culture="en-AU" Inherits="VmPurchase.data_main" %>
<html><head><title>Purchase</title></head><body><%= License %>
<form runat="server">
<h3><asp:Label ID="BusinessName" runat="server" /> Purchase <asp:Label ID="TransactionID" runat="server" /></h3>
<input type="hidden" id="step" runat="server" value="0" />
<p><asp:Label ID="TransactionDT" runat="server" /> by <asp:Label ID="Staff" runat="server" /></p>
<asp:DataGrid ID="grid" runat="server" AutoGenerateColumns="false" OnItemCommand="OnCmd">
<Columns>
<asp:BoundColumn DataField="AutoID" HeaderText="#" />
<asp:BoundColumn DataField="Supplier" HeaderText="Supplier" />
<asp:BoundColumn DataField="Item" HeaderText="Item" />
<asp:BoundColumn DataField="Quantity" HeaderText="Quantity" />
<asp:BoundColumn DataField="Price" HeaderText="Price" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="SubTotal" HeaderText="Subtotal" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="Barcode" HeaderText="Barcode" />
<asp:BoundColumn DataField="SupplierID" HeaderText="Supplier ID" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<p>Total <asp:Label ID="Total" runat="server" /></p>
</form></body></html>
