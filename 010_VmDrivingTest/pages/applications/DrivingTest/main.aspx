<%@ Page Language="C#" Inherits="VmDrivingTest.data_main" %>
<html><head><title>Driving test</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="s_s" value="Handed to the simulator." runat="server" /><input type="hidden" id="infoid" value="" runat="server" /><input type="hidden" id="lk_id1" value="" runat="server" /><input type="hidden" id="lk_nm1" value="" runat="server" /><input type="hidden" id="lk_id2" value="" runat="server" /><input type="hidden" id="lk_nm2" value="" runat="server" /><input type="hidden" id="lk_id3" value="" runat="server" /><input type="hidden" id="lk_nm3" value="" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p>
<p>Simulator <asp:TextBox id="simulator" runat="server" /> <asp:Button id="Select" Text="Hand to the simulator" OnClick="OnSelect" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p>Patient ID <asp:TextBox id="PatientID" runat="server" /> Name <asp:TextBox id="PatientName" runat="server" /> Birth date <asp:TextBox id="PatientDOB" runat="server" /> <asp:Button id="PatientDetail" Text="Patient" OnClick="OnPatientDetail" runat="server" /></p>
<p>Parameter set <asp:TextBox id="ParametersTitle" runat="server" /></p>
<p>Chicane <asp:TextBox id="Chicane" runat="server" /></p>
<p>Straight <asp:TextBox id="Straight" runat="server" /></p>
<p>Total time <asp:TextBox id="TotalTime" runat="server" /></p>
<p>Number of trucks <asp:TextBox id="Truck" runat="server" /></p>
<p>Seed <asp:TextBox id="Seed" runat="server" /></p>
<p>Drive <asp:TextBox id="Drive" runat="server" /></p>
<p>Staff ID <asp:TextBox id="StaffID" runat="server" /> Name <asp:TextBox id="StaffName" runat="server" /> <asp:Button id="StaffDetail" Text="Staff" OnClick="OnStaffDetail" runat="server" /></p>
<p>Report 1 <asp:TextBox id="ReportLink1" runat="server" /> <asp:Button id="Report1" Text="Open" OnClick="OnReport1" runat="server" /></p>
<p>Report 2 <asp:TextBox id="ReportLink2" runat="server" /> <asp:Button id="Report2" Text="Open" OnClick="OnReport2" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
</form></body></html>
