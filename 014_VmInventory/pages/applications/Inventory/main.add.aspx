<%@ Page Language="C#" Inherits="VmInventory.data_add" %>
<html><head><title>New item</title>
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
<form runat="server">
<h3>New item</h3>
<p>Title <asp:TextBox ID="Title" runat="server" /> Directory <asp:TextBox ID="DirectoryTree" runat="server" />
<asp:DropDownList ID="DirectoryTreeList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" /></p>
<asp:Panel ID="pv" runat="server">View password <asp:TextBox ID="PWV" runat="server" /></asp:Panel>
<asp:Panel ID="pe" runat="server">Edit password <asp:TextBox ID="PWE" runat="server" /></asp:Panel>
<asp:Panel ID="gp" runat="server">Group <asp:DropDownList ID="GroupID" runat="server" /></asp:Panel>
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="sel" runat="server" value="(select)" />
<input type="hidden" id="max" runat="server" value="The trial version holds no more records." />
<input type="hidden" id="exi" runat="server" value="The title is existed." /><input type="hidden" id="suc" runat="server" value="Successfully added." />
<input type="hidden" id="mod" runat="server" value="Successfully modified." /><input type="hidden" id="infoid" runat="server" />
<table>
<tr><td>Barcode</td><td><asp:TextBox ID="Barcode" runat="server" /></td></tr>
<tr><td>Item</td><td><asp:TextBox ID="Item" runat="server" /></td></tr>
<tr><td>Item category</td><td><asp:TextBox ID="ItemCategory" runat="server" /> <asp:DropDownList ID="ItemCategoryList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="OnItemCategoryListChange" /></td></tr>
<tr><td>Tax category</td><td><asp:TextBox ID="TaxCategory" runat="server" /> <asp:DropDownList ID="TaxCategoryList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="OnTaxCategoryListChange" /></td></tr>
<tr><td>Price</td><td><asp:TextBox ID="Price" runat="server" /></td></tr>
<tr><td>Tax amount</td><td><asp:TextBox ID="TaxAmount" runat="server" /> <asp:DropDownList ID="TaxRateList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="OnTaxRateListChange" /></td></tr>
<tr><td>Quantity</td><td><asp:TextBox ID="Quantity" runat="server" /></td></tr>
<tr><td>Alert at</td><td><asp:TextBox ID="Alert" runat="server" /></td></tr>
<tr><td>Supplier price</td><td><asp:TextBox ID="SupplierPrice" runat="server" /></td></tr>
<tr><td>Supplier</td><td><asp:TextBox ID="SupplierName" runat="server" /> <input type="hidden" id="spl_id" runat="server" /><input type="hidden" id="spl_nm" runat="server" />
<input type="button" value="Find" onclick="pick('lookup.aspx', 'spl_id', 'Lookup', document.getElementById('SupplierName').value)" />
<asp:Button ID="Lookup" runat="server" Text="Lookup" OnClick="OnLookup" style="display:none" /> <asp:Button ID="SupplierDetail" runat="server" Text="Detail" OnClick="OnSupplierDetail" /></td></tr>
<tr><td>Other</td><td><asp:TextBox ID="OtherInfo" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:Button ID="Add" runat="server" Text="Add" OnClick="OnAdd" /> <asp:Button ID="Modify" runat="server" Text="Modify" OnClick="OnModify" />
<p><asp:Label ID="Msg" runat="server" /></p>
<iframe id="pick" style="display:none;width:100%;height:300px"></iframe>
</form></body></html>
