<%@ Page Language="C#" Inherits="VmMonitoringControl.historical_trend_main" %>
<html><head><title>Historical trend</title><%= License %></head><body><form runat="server">
<h4><asp:Label id="TL" runat="server" /></h4>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /></p>
<p>Day <asp:DropDownList id="DC3" runat="server" /> <asp:DropDownList id="DC2" runat="server" /> <asp:DropDownList id="DC1" runat="server" />
<asp:Button id="Anyday" Text="Day" OnClick="OnAnyday" runat="server" /></p>
<p><asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Yesterday" Text="Yesterday" OnClick="OnYesterday" runat="server" />
<asp:Button id="Last3" Text="Last 3 days" OnClick="OnLast3" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" />
<asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<input type="hidden" id="dt1" runat="server" /><input type="hidden" id="dt2" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
<p><asp:Label id="LineLabel" runat="server" /></p>
<%= js %>
</form></body></html>
