<%@ Page Language="C#" Inherits="VmInformationCenter.password" %>
<html><head><title>Password</title><%= ScriptBlock %></head>
<body><form runat="server">
<p>Password <asp:TextBox id="PW" TextMode="Password" runat="server" /> <asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="err" value="The password is wrong." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
