<%@ Page Language="C#" Inherits="IXRANEX.system_information" %>
<html><head><title>Business information</title></head>
<body><form runat="server">
<h3>Business information</h3>
<p>Name <asp:TextBox id="BusinessName" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Telephone <asp:TextBox id="Telephone" runat="server" /> Fax <asp:TextBox id="Fax" runat="server" /></p>
<p>Email <asp:TextBox id="Email" runat="server" /> Website <asp:TextBox id="Website" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="sys" value="101150" runat="server" />
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
