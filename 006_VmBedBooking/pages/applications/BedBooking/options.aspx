<%@ Page Language="C#" Inherits="VmBedBooking.options" %>
<html><head><title>Bed booking options</title><%= License %></head><body><form runat="server">
<p>Patient department (Category/Department) <asp:TextBox id="Patient" runat="server" /></p>
<p>Staff department 1 <asp:TextBox id="Staff1" runat="server" /></p>
<p>Staff department 2 <asp:TextBox id="Staff2" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="mod" value="Saved." runat="server" /><input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
