<%@ Page Language="C#" Inherits="VmCustomer.data_main" %>
<html><head><title>Customer</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Name <asp:TextBox id="Name" runat="server" /></p>
<p>Group <asp:TextBox id="Group" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Work phone <asp:TextBox id="Workphone" runat="server" /></p>
<p>Mobile phone <asp:TextBox id="Mobilephone" runat="server" /></p>
<p>Fax <asp:TextBox id="Faxnumber" runat="server" /></p>
<p>E-mail <asp:TextBox id="Email" runat="server" /></p>
<p>Customer information <asp:TextBox id="CustomerInfo" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
</form></body></html>
