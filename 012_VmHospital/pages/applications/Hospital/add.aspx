<%@ Page Language="C#" Inherits="VmHospital.add" %>
<html><head><title>Admit a patient</title></head><body><form runat="server">
<p>Title <asp:TextBox id="Title" runat="server" /> Keyword <asp:TextBox id="Keyword" runat="server" /></p>
<p>Surname <asp:TextBox id="Surname" runat="server" /> Given names <asp:TextBox id="Givennames" runat="server" /></p>
<p>Sex <asp:RadioButton id="sex1" GroupName="sex" Text="Male" Checked="true" runat="server" /> <asp:RadioButton id="sex2" GroupName="sex" Text="Female" runat="server" /></p>
<p>Date of birth (d/m/y) <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /> Phone <asp:TextBox id="Phone" runat="server" /></p>
<p>Start (d/m/y h:min) <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB4" runat="server" />:<asp:DropDownList id="DB5" runat="server" /></p>
<p>End (d/m/y h:min) <asp:DropDownList id="DC1" runat="server" /> <asp:DropDownList id="DC2" runat="server" /> <asp:DropDownList id="DC3" runat="server" /> <asp:DropDownList id="DC4" runat="server" />:<asp:DropDownList id="DC5" runat="server" /></p>
<p>Bed <asp:DropDownList id="Bed" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
