<%@ Page Language="C#" Culture="en-AU" Inherits="VmSale.data_add" %>
<html><head><title>Sale</title>
<script type="text/javascript">
// A lookup page (in the frame below) hands its choice back through window.parent.returnValue:
// it goes into the hidden field and the page posts with the named button.
var pickTarget;
Object.defineProperty(window, "returnValue", { set: function (v) {
  document.getElementById("pick").style.display = "none";
  document.getElementById(pickTarget[0]).value = v; document.getElementById(pickTarget[1]).click(); } });
function pick(page, field, button, keyword) {
  pickTarget = [field, button];
  var f = document.getElementById("pick"); f.src = page + "?keyword=" + encodeURIComponent(keyword || ""); f.style.display = "block";
}
</script>
</head><body><%= License %>
<form runat="server" defaultbutton="Scan">
<h3>Sale <asp:Label ID="TransactionID" runat="server" /></h3>
<p><asp:Label ID="BusinessInfo" runat="server" /> · <asp:Label ID="TransactionDT" runat="server" /></p>
<input type="hidden" id="step" runat="server" value="0" />
<p>Customer <asp:TextBox ID="CustomerName" runat="server" /> <input type="hidden" id="ctm_id" runat="server" /><input type="hidden" id="ctm_nm" runat="server" />
find <asp:TextBox ID="CustomerWord" runat="server" />
<input type="button" value="Find" onclick="pick('lookup2.aspx', 'ctm_id', 'Lookup', document.getElementById('CustomerWord').value)" />
<asp:Button ID="Lookup" runat="server" Text="Lookup" OnClick="OnLookup" style="display:none" /> <asp:Button ID="CustomerDetail" runat="server" Text="Detail" OnClick="OnCustomerDetail" />
<asp:Label ID="CustomerInfo" runat="server" /></p>
<p>Barcode <asp:TextBox ID="code" runat="server" /> Quantity <asp:TextBox ID="qty" runat="server" Text="1" />
<asp:Button ID="Scan" runat="server" Text="Scan" OnClick="OnScan" />
<input type="button" value="Find item" onclick="pick('lookup1.aspx', 'code', 'Scan', document.getElementById('code').value)" />
<asp:Label ID="Msg" runat="server" /></p>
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
<p>Paid <asp:TextBox ID="P1" runat="server" Text="0.00" /> <asp:Button ID="Change" runat="server" Text="Change" OnClick="OnChange" />
Change <asp:TextBox ID="P2" runat="server" /></p>
<p><asp:Button ID="Transact" runat="server" Text="Transact" OnClick="OnTransact" /> <asp:Button ID="Start" runat="server" Text="New sale" OnClick="OnStart" />
<asp:Label ID="Msg1" runat="server" /></p>
<iframe id="pick" style="display:none;width:100%;height:300px"></iframe>
<%= js %>
</form></body></html>
