<%@ Page Language="C#" Inherits="VmSchedule.data_main" %>
<html><head><title>Schedule entry</title></head><body><form runat="server">
<h3>Schedule entry</h3>
<p>Title <asp:TextBox id="Title" runat="server" ReadOnly="true" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" ReadOnly="true" /></p>
<p>Staff <asp:TextBox id="Staff" runat="server" ReadOnly="true" /></p>
<p>Date <asp:TextBox id="Date" runat="server" ReadOnly="true" /></p>
<p>Time <asp:TextBox id="Time" runat="server" ReadOnly="true" /></p>
<p>Content <asp:TextBox id="Content" runat="server" ReadOnly="true" /></p>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
