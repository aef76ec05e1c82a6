<%@ Page Language="C#" Inherits="VmInformationCenter.password" %>
<html><head><title>Password</title></head><body>
<form runat="server">
<input type="hidden" id="step" runat="server" value="0" /><input type="hidden" id="err" runat="server" value="Wrong password." />
<p>Password <asp:TextBox ID="PW" runat="server" TextMode="Password" /> <asp:Button ID="Submit" runat="server" Text="Submit" OnClick="OnSubmit" /></p>
<asp:Label ID="Msg" runat="server" />
</form></body></html>
