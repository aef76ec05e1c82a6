<%@ Page Language="C#" Inherits="VmHospital.recording_modify" %>
<html><head><title>Change a bed monitor link</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /> Keyword <asp:TextBox id="Keyword" runat="server" /> Bed <asp:DropDownList id="Bed" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
