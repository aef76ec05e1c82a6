<%@ Page Language="C#" Inherits="VmDrivingTest.parameters" %>
<html><head><title>What a simulator holds</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="no" value="The simulator has no file." runat="server" />
<p>Simulator <asp:DropDownList id="Simulator" AutoPostBack="true" OnSelectedIndexChanged="OnSimulatorChanged" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p>Patient ID <asp:TextBox id="PatientID" runat="server" /> Name <asp:TextBox id="PatientName" runat="server" /> <asp:Button id="PatientDetail" Text="Patient" OnClick="OnPatientDetail" runat="server" /></p>
<p>Chicane <asp:TextBox id="Chicane" runat="server" /></p>
<p>Straight <asp:TextBox id="Straight" runat="server" /></p>
<p>Total time <asp:TextBox id="TotalTime" runat="server" /></p>
<p>Number of trucks <asp:TextBox id="Truck" runat="server" /></p>
<p>Seed <asp:TextBox id="Seed" runat="server" /></p>
<p>Drive <asp:TextBox id="Drive" runat="server" /></p>
<p>Result <asp:TextBox id="ReportLink1" runat="server" /></p>
</form></body></html>
