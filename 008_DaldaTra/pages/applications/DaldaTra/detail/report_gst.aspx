<%@ Page Language="C#" Inherits="DaldaTra.report_gst" %>
<html><head><title>BAS: GST</title></head>
<body><%= License %><form runat="server">
<h3>BAS: GST <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /> <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" /> <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<asp:DataGrid id="grid" runat="server" Visible="false" />
<p>StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>
<p>G1 <asp:TextBox id="G1" runat="server" /></p>
<p>G2 <asp:TextBox id="G2" runat="server" /></p>
<p>G3 <asp:TextBox id="G3" runat="server" /></p>
<p>G4 <asp:TextBox id="G4" runat="server" /></p>
<p>G5 <asp:TextBox id="G5" runat="server" /></p>
<p>G6 <asp:TextBox id="G6" runat="server" /></p>
<p>G7 <asp:TextBox id="G7" runat="server" /></p>
<p>G8 <asp:TextBox id="G8" runat="server" /></p>
<p>G9 <asp:TextBox id="G9" runat="server" /></p>
<p>G10 <asp:TextBox id="G10" runat="server" /></p>
<p>G11 <asp:TextBox id="G11" runat="server" /></p>
<p>G12 <asp:TextBox id="G12" runat="server" /></p>
<p>G13 <asp:TextBox id="G13" runat="server" /></p>
<p>G14 <asp:TextBox id="G14" runat="server" /></p>
<p>G15 <asp:TextBox id="G15" runat="server" /></p>
<p>G16 <asp:TextBox id="G16" runat="server" /></p>
<p>G17 <asp:TextBox id="G17" runat="server" /></p>
<p>G18 <asp:TextBox id="G18" runat="server" /></p>
<p>G19 <asp:TextBox id="G19" runat="server" /></p>
<p>G20 <asp:TextBox id="G20" runat="server" /></p>

</form></body></html>
