<%@ Page Language="C#" Inherits="DaldaTra.depreciation_add" %>
<html><head><title>Depreciation</title></head>
<body><%= License %><form runat="server">
<h3>Depreciation <asp:Label id="TAdj" runat="server" /></h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server"><asp:ListItem /></asp:DropDownList></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">Group <asp:DropDownList id="GroupID" runat="server"><asp:ListItem /></asp:DropDownList></asp:Panel>
<p>Pick a capital purchase:<br/><iframe src="capital_purchase_lookup.aspx" width="600" height="200"></iframe></p>
<p>Capital purchase <asp:TextBox id="ItemTitle" runat="server" /> <asp:Button id="Detail" Text="Payment" OnClick="OnItemDetail" runat="server" /> <input type="hidden" id="lk_id1" value="" runat="server" /> <asp:Button id="Go1" Text="Load" OnClick="OnGo1" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p><p>Amount <asp:TextBox id="Amount" runat="server" /></p><p>Effective life (years) <asp:TextBox id="Years" runat="server" /></p><p>Private use % <asp:TextBox id="Private" runat="server" /></p><p><asp:Button id="Caculate" Text="Calculate" OnClick="OnCaculate" runat="server" /></p>
<p><asp:TextBox id="DTable" TextMode="MultiLine" Rows="10" Columns="60" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" /><input type="hidden" id="adj" value="" runat="server" /><input type="hidden" id="infoid" value="" runat="server" />
<script type="text/javascript">setInterval(function(){if(window.returnValue){document.getElementById("lk_id1").value=window.returnValue;window.returnValue=null;document.getElementById("Go1").click();}},300);</script>
</form></body></html>
