<%@ Page Language="C#" Inherits="VmTaxableIncome.depreciation_modify" %>
<html><head><title>Modify depreciation</title><%= License %></head>
<body><form runat="server">
<h3>Modify depreciation</h3>
<p>Title <asp:TextBox id="Title" runat="server" /> Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">Group <asp:DropDownList id="GroupID" runat="server"><asp:ListItem Value="" /></asp:DropDownList></asp:Panel>
<p>Capital expense (category Deprecation, over 300): pick one below.</p>
<iframe src="capital_purchase_lookup.aspx" width="600" height="180"></iframe>
<asp:Button id="Go1" Text="Load" OnClick="OnGo1" style="display:none" runat="server" />
<p>Item <asp:TextBox id="ItemTitle" runat="server" /> <asp:Button id="Detail" Text="Detail" OnClick="OnItemDetail" runat="server" /></p>
<p>Purchase date <asp:TextBox id="DT" runat="server" /> Amount <asp:TextBox id="Amount" runat="server" /></p>
<p>Years <asp:TextBox id="Years" runat="server" /> Private share <asp:TextBox id="Private" runat="server" /> (a fraction: 0.25 keeps 75 %)</p>
<p><asp:Button id="Caculate" Text="Calculate" OnClick="OnCaculate" runat="server" /></p>
<p><asp:TextBox id="DTable" TextMode="MultiLine" Rows="8" Columns="60" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="--" runat="server" />
<input type="hidden" id="infoid" runat="server" />
<input type="hidden" id="suc" value="Successfully added." runat="server" />
<input type="hidden" id="exi" value="The title is existed in the database." runat="server" />
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="max" value="The trial holds at most 100 records in a department." runat="server" />
<input type="hidden" id="lk_id1" runat="server" />
<script type="text/javascript">
// The pick list sets window.parent.returnValue to the expense's ID: load that expense.
setInterval(function () {
  if (window.returnValue) {
    document.getElementById('lk_id1').value = window.returnValue;
    window.returnValue = '';
    document.getElementById('Go1').click();
  }
}, 300);
</script>
</form></body></html>
