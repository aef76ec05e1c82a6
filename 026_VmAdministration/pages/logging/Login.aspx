<%@ Page Language="C#" Inherits="VmAdministration.Login" %>
<html><head><title>Sign in</title></head>
<body><form runat="server">
<p>Username <asp:TextBox id="Username" runat="server" /></p>
<p>Password <asp:TextBox id="Password" TextMode="Password" runat="server" /></p>
<p><asp:Button id="LoginButton" Text="Sign in" OnClick="OnLoginClick" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
