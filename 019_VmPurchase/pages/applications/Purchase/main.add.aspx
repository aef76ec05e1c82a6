<%@ Page Language="C#" Culture="en-AU" Inherits="VmPurchase.data_add" %>
<html><head><title>Purchase</title></head><body><%= License %>
<form runat="server" defaultbutton="Scan">
<h3><asp:Label ID="BusinessName" runat="server" /> Purchase <asp:Label ID="TransactionID" runat="server" /></h3>
<input type="hidden" id="step" runat="server" value="0" />
<p>Supplier <asp:TextBox ID="SupplierName" runat="server" /> <input type="hidden" id="spl_id" runat="server" /><input type="hidden" id="spl_nm" runat="server" />
find <asp:TextBox ID="SupplierWord" runat="server" /> <asp:Button ID="Lookup" runat="server" Text="Lookup" OnClick="OnLookup" />
<asp:Button ID="SupplierDetail" runat="server" Text="Detail" OnClick="OnSupplierDetail" /></p>
<p>Barcode <asp:TextBox ID="code" runat="server" /> Quantity <asp:TextBox ID="qty" runat="server" Text="1" />
Price <asp:TextBox ID="Price" runat="server" Text="0.00" /> <asp:Button ID="Scan" runat="server" Text="Scan" OnClick="OnScan" />
<asp:Label ID="Msg" runat="server" /></p>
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
<p>Paid <asp:TextBox ID="P1" runat="server" Text="0.00" /> <asp:Button ID="Change" runat="server" Text="Change" OnClick="OnChange" />
Change <asp:TextBox ID="P2" runat="server" /></p>
<p><asp:Button ID="Transact" runat="server" Text="Transact" OnClick="OnTransact" /> <asp:Button ID="Start" runat="server" Text="New purchase" OnClick="OnStart" />
<asp:Label ID="Msg1" runat="server" /></p>
</form></body></html>
