<%@ Page Language="C#" Inherits="VmBedBooking.roster_main" %>
<html><head><title>Bed booking</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /> Bed <asp:TextBox id="Bed" runat="server" /></p>
<p>Morning <asp:TextBox id="Morning" runat="server" /></p>
<p>Afternoon <asp:TextBox id="Afternoon" runat="server" /></p>
<p>Evening <asp:TextBox id="Evening" runat="server" /></p>
</form></body></html>
