<%@ Page Language="C#" Inherits="VmAdministration.user_modify" %>
<html><head><title>Modify user</title></head><body><form runat="server">
<p>Information <asp:TextBox id="UserInfo" runat="server" /></p>
<p>Username <asp:TextBox id="Username" runat="server" /></p>
<p>Password <asp:TextBox id="Password" runat="server" /></p>
<p>Same as <asp:TextBox id="SameAs" runat="server" /></p>
<p>Limited1 <asp:TextBox id="Limited1" runat="server" /></p>
<p>Limited2 <asp:TextBox id="Limited2" runat="server" /></p>
<p>Limited3 <asp:TextBox id="Limited3" runat="server" /></p>
<p>Read <asp:TextBox id="Read" runat="server" /></p>
<p>Post <asp:TextBox id="Post" runat="server" /></p>
<p>Modify <asp:TextBox id="Modify" runat="server" /></p>
<p>Super <asp:TextBox id="Super" runat="server" /></p>
<p>Group <asp:TextBox id="Group" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Button id="Return" Text="Return" OnClick="OnReturn" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
