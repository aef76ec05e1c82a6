<%@ Page Language="C#" Inherits="VmAdministration.plug_modify" %>
<html><head><title>Modify plug-in link</title></head><body><form runat="server">
<p>Category <asp:TextBox id="Category" runat="server" /></p>
<p>Name <asp:TextBox id="Name" runat="server" /></p>
<p>Link <asp:TextBox id="Link" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Button id="Return" Text="Return" OnClick="OnReturn" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
