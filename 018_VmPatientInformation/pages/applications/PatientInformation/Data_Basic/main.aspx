<%@ Page Language="C#" Inherits="VmPatientInformation.basic_main" %>
<html><head><title>Patient</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Patient ID <asp:TextBox id="PatientID" runat="server" /></p>
<p>Medicare ID <asp:TextBox id="MedicareID" runat="server" /></p>
<p>Surname <asp:TextBox id="Surname" runat="server" /></p>
<p>Given names <asp:TextBox id="Givennames" runat="server" /></p>
<p>Sex <asp:TextBox id="Sex" runat="server" /></p>
<p>Registered <asp:TextBox id="RD" runat="server" /></p>
<p>Born <asp:TextBox id="DT" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Work phone <asp:TextBox id="Workphone" runat="server" /></p>
<p>Home phone <asp:TextBox id="Homephone" runat="server" /></p>
<p>Mobile phone <asp:TextBox id="Mobilephone" runat="server" /></p>
<p>Fax <asp:TextBox id="Faxnumber" runat="server" /></p>
<p>E-mail <asp:TextBox id="Email" runat="server" /></p>
<p>Group <asp:TextBox id="Group" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="AllRelated" Text="All related records" OnClick="OnAllRelated" runat="server" /></p>
</form></body></html>
