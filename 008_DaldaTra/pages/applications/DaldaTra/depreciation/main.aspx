<%@ Page Language="C#" Inherits="DaldaTra.depreciation_main" %>
<html><head><title>Depreciation</title></head>
<body><%= License %><form runat="server">
<h3>Depreciation <asp:Label id="TAdj" runat="server" /></h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Capital purchase <asp:TextBox id="ItemTitle" runat="server" /> <asp:Button id="Detail" Text="Payment" OnClick="OnItemDetail" runat="server" /> <input type="hidden" id="lk_id1" value="" runat="server" /> <asp:Button id="Go1" Text="Load" OnClick="OnGo1" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p><p>Amount <asp:TextBox id="Amount" runat="server" /></p><p>Effective life (years) <asp:TextBox id="Years" runat="server" /></p><p>Private use % <asp:TextBox id="Private" runat="server" /></p><p><asp:Button id="Caculate" Text="Calculate" OnClick="OnCaculate" runat="server" /></p>
<p><asp:TextBox id="DTable" TextMode="MultiLine" Rows="10" Columns="60" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" />
</form></body></html>
