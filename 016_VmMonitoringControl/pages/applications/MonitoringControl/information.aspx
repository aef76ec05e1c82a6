<%@ Page Language="C#" Inherits="IXRANEX.system_information" %>
<html><head><title>Monitoring information</title></head><body><form runat="server">
<h3>Monitoring information</h3>
<p>Name <asp:TextBox id="BusinessName" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Telephone <asp:TextBox id="Telephone" runat="server" /></p>
<p>Fax <asp:TextBox id="Fax" runat="server" /></p>
<p>Email <asp:TextBox id="Email" runat="server" /></p>
<p>Website <asp:TextBox id="Website" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="sys" value="101350" runat="server" /><input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
