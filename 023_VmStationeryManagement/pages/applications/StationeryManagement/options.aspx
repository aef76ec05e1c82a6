<%@ Page Language="C#" Inherits="VmStationeryManagement.options" %>
<html><head><title>Stationery options</title></head><body><form runat="server">
<h3>Stationery options</h3>
<p>HR department (Category/Department) <asp:TextBox id="Staff" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
