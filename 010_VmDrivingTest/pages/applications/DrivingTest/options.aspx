<%@ Page Language="C#" Inherits="VmDrivingTest.options" %>
<html><head><title>Driving test settings</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" />
<p>Patients in (Category/Department) <asp:TextBox id="Patient" runat="server" /></p>
<p>Staff in <asp:TextBox id="Staff" runat="server" /></p>
<p>Parameter sets in <asp:TextBox id="Parameters" runat="server" /></p>
<p>Data folder <asp:TextBox id="Directory" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
