<%@ Page Language="C#" Culture="en-AU" Inherits="VmSale.data_main" %>
<html><head><title>Receipt</title></head><body><%= License %>
<form runat="server">
<h3>Receipt <asp:Label ID="TransactionID" runat="server" /></h3>
<input type="hidden" id="step" runat="server" value="0" />
<p><asp:Label ID="BusinessInfo" runat="server" /></p>
<p><asp:Label ID="TransactionDT" runat="server" /> by <asp:Label ID="Staff" runat="server" /></p>
<p>Customer: <asp:Label ID="CustomerInfo" runat="server" /></p>
<asp:DataGrid ID="grid" runat="server" AutoGenerateColumns="false" OnItemCommand="OnCmd">
<Columns>
<asp:BoundColumn DataField="AutoID" HeaderText="#" />
<asp:BoundColumn DataField="Item" HeaderText="Item" />
<asp:BoundColumn DataField="Quantity" HeaderText="Quantity" />
<asp:BoundColumn DataField="Price" HeaderText="Price" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="TaxCategory" HeaderText="Tax category" />
<asp:BoundColumn DataField="Tax" HeaderText="Tax" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="SubTotal" HeaderText="Subtotal" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="SubTotalGST" HeaderText="GST" DataFormatString="{0:c}" />
<asp:BoundColumn DataField="Barcode" HeaderText="Barcode" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<p>Total <asp:Label ID="Total" runat="server" /> (GST included <asp:Label ID="TotalGST" runat="server" />) To pay <asp:Label ID="TotalPayment" runat="server" /></p>
</form></body></html>
