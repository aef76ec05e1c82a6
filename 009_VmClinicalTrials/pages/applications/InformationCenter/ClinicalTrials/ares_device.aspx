<%@ Page Language="C#" Inherits="VmClinicalTrials.data_ARESDevice_main" %>
<html><head><title>ARES device</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p>
<p>DeviceID <asp:TextBox id="DeviceID" runat="server" /></p>
<p>PatientID <asp:TextBox id="PatientID" runat="server" /></p>
<p><asp:RadioButtonList id="SR" RepeatDirection="Horizontal" RepeatLayout="Flow" runat="server"><asp:ListItem>Sent</asp:ListItem><asp:ListItem>Returned</asp:ListItem></asp:RadioButtonList></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
</form></body></html>
