<%@ Page Language="C#" Inherits="DaldaTra.report_paygw" %>
<html><head><title>BAS: PAYG withholding</title></head>
<body><%= License %><form runat="server">
<h3>BAS: PAYG withholding <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /> <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<asp:DataGrid id="grid" runat="server" Visible="false" />
<p>StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>
<p>W1 <asp:TextBox id="W1" runat="server" /></p>
<p>W2 <asp:TextBox id="W2" runat="server" /></p>
<p>W3 <asp:TextBox id="W3" runat="server" /></p>
<p>W4 <asp:TextBox id="W4" runat="server" /></p>
<p>W5 <asp:TextBox id="W5" runat="server" /></p>

</form></body></html>
