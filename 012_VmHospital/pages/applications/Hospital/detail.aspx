<%@ Page Language="C#" Inherits="VmHospital.detail" %>
<html><head><title>Patient</title></head><body><form runat="server">
<p>Surname <asp:TextBox id="Surname" runat="server" /> Given names <asp:TextBox id="Givennames" runat="server" /> Sex <asp:TextBox id="Sex" runat="server" /></p>
<p>Date of birth <asp:TextBox id="DOB" runat="server" /> Address <asp:TextBox id="Address" runat="server" /> Phone <asp:TextBox id="Phone" runat="server" /></p>
<p>Start <asp:TextBox id="StartTime" runat="server" /> End <asp:TextBox id="EndTime" runat="server" /> Bed <asp:TextBox id="Bed" runat="server" /></p>
</form></body></html>
