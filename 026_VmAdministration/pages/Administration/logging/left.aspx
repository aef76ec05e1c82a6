<%@ Page Language="C#" Inherits="VmAdministration.logging_left" %>
<html><head><title>Login log</title></head>
<body><form runat="server" target="right">
<asp:Label id="Msg" runat="server" />
<p>Username <asp:TextBox id="Username" runat="server" /></p>
<p><input type="radio" name="R1" value="Today" checked="checked" />Today
<input type="radio" name="R1" value="Yesterday" />Yesterday
<input type="radio" name="R1" value="Last 3 Days" />Last 3 days
<input type="radio" name="R1" value="All Days" />All days</p>
<p><input type="radio" name="R1" value="Any Day" />Any day
<asp:DropDownList id="DA3" runat="server" /><asp:DropDownList id="DA2" runat="server" /><asp:DropDownList id="DA1" runat="server" /></p>
<p><input type="radio" name="R1" value="Any Period" />From
<asp:DropDownList id="DB3" runat="server" /><asp:DropDownList id="DB2" runat="server" /><asp:DropDownList id="DB1" runat="server" />
to <asp:DropDownList id="DC3" runat="server" /><asp:DropDownList id="DC2" runat="server" /><asp:DropDownList id="DC1" runat="server" /></p>
<asp:Button id="Go" Text="Go" OnClick="GoOnClick" runat="server" />
</form></body></html>
