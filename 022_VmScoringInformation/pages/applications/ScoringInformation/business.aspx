<%@ Page Language="C#" Inherits="IXRANEX.system_information" %>
<html><head><title>Business details</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sys" value="100353" runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" />
<p>Business name <asp:TextBox id="BusinessName" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Telephone <asp:TextBox id="Telephone" runat="server" /></p>
<p>Fax <asp:TextBox id="Fax" runat="server" /></p>
<p>E-mail <asp:TextBox id="Email" runat="server" /></p>
<p>Website <asp:TextBox id="Website" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
