<%@ Page Language="C#" Inherits="VmTaxableIncome.depreciation_main" %>
<html><head><title>Depreciation</title><%= License %></head>
<body><form runat="server">
<h3>Depreciation</h3>
<p>Title <asp:TextBox id="Title" ReadOnly="true" runat="server" /> Directory <asp:TextBox id="DirectoryTree" ReadOnly="true" runat="server" /></p>
<p>Item <asp:TextBox id="ItemTitle" ReadOnly="true" runat="server" /> <asp:Button id="Detail" Text="Detail" OnClick="OnItemDetail" runat="server" /></p>
<p>Purchase date <asp:TextBox id="DT" ReadOnly="true" runat="server" /> Amount <asp:TextBox id="Amount" ReadOnly="true" runat="server" /></p>
<p>Years <asp:TextBox id="Years" ReadOnly="true" runat="server" /> Private share <asp:TextBox id="Private" ReadOnly="true" runat="server" /> (a fraction: 0.25 keeps 75 %)</p>
<p><asp:TextBox id="DTable" TextMode="MultiLine" Rows="8" Columns="60" ReadOnly="true" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" ReadOnly="true" runat="server" /></p>
<input type="hidden" id="lk_id1" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
