<%@ Page Language="C#" Inherits="DaldaTra.report_financial_year" %>
<html><head><title>Financial year</title></head>
<body><%= License %><form runat="server">
<h3>Financial year <asp:Label id="TAdj" runat="server" /></h3>
<p><asp:Label id="BusinessName" runat="server" /></p>
<p>Year <asp:DropDownList id="DA3" AutoPostBack="true" OnSelectedIndexChanged="OnYearChanged" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><p>StartDate <asp:Label id="StartDate" runat="server" /> EndDate <asp:Label id="EndDate" runat="server" /></p>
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
<p>W1 <asp:TextBox id="W1" runat="server" /></p>
<p>W2 <asp:TextBox id="W2" runat="server" /></p>
<p>W3 <asp:TextBox id="W3" runat="server" /></p>
<p>W4 <asp:TextBox id="W4" runat="server" /></p>
<p>W5 <asp:TextBox id="W5" runat="server" /></p>
<p>Super <asp:TextBox id="Super" runat="server" /></p>
<p>V1 <asp:TextBox id="V1" runat="server" /></p>
<p>V2 <asp:TextBox id="V2" runat="server" /></p>
<p>V3 <asp:TextBox id="V3" runat="server" /></p>
<p>V4 <asp:TextBox id="V4" runat="server" /></p>
<p>V5 <asp:TextBox id="V5" runat="server" /></p>
<p>V6 <asp:TextBox id="V6" runat="server" /></p>

</form></body></html>
