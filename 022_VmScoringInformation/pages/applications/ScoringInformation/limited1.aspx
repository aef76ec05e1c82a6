<%@ Page Language="C#" Inherits="VmScoringInformation.limited1" %>
<html><head><title>Scoring record of another department</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="pt_id" value="" runat="server" /><input type="hidden" id="sf_id1" value="" runat="server" /><input type="hidden" id="sf_id2" value="" runat="server" /><input type="hidden" id="lk_id1" value="" runat="server" /><input type="hidden" id="lk_id2" value="" runat="server" /><input type="hidden" id="lk_id3" value="" runat="server" /><input type="hidden" id="lk_nm1" value="" runat="server" /><input type="hidden" id="lk_nm2" value="" runat="server" /><input type="hidden" id="lk_nm3" value="" runat="server" />
<p>Department <asp:Label id="Dept" runat="server" /></p>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date of study <asp:TextBox id="DOS" runat="server" /></p>
<p>Patient <asp:TextBox id="PatientName" runat="server" /> <asp:Button id="PatientDetail" Text="Details" OnClick="OnPatientDetail" runat="server" /></p>
<p>Room/bed <asp:TextBox id="RoomBed" runat="server" /></p>
<p>Study type <asp:TextBox id="StudyType" runat="server" /></p>
<p>Night tech <asp:TextBox id="NightTech" runat="server" /> <asp:Button id="Staff1Detail" Text="Details" OnClick="OnStaff1Detail" runat="server" /></p>
<p>Scorer <asp:TextBox id="Scorer" runat="server" /> <asp:Button id="Staff2Detail" Text="Details" OnClick="OnStaff2Detail" runat="server" /></p>
<p><asp:CheckBox id="ScorerCheck" Text="Scoring finished" runat="server" /></p>
<p>AQ number <asp:TextBox id="AQNO" runat="server" /></p>
<p>DVD <asp:TextBox id="DVD" runat="server" /> <asp:CheckBox id="DVDCheck" Text="DVD checked" runat="server" /></p>
<p>Report link 1 <asp:TextBox id="ReportLink1" runat="server" /> <asp:Button id="Report1" Text="Open" OnClick="OnReport1" runat="server" /></p>
<p>Report link 2 <asp:TextBox id="ReportLink2" runat="server" /> <asp:Button id="Report2" Text="Open" OnClick="OnReport2" runat="server" /></p>
<p>Report link 3 <asp:TextBox id="ReportLink3" runat="server" /> <asp:Button id="Report3" Text="Open" OnClick="OnReport3" runat="server" /></p>
<p>Report link 4 <asp:TextBox id="ReportLink4" runat="server" /> <asp:Button id="Report4" Text="Open" OnClick="OnReport4" runat="server" /></p>
<p>Report link 5 <asp:TextBox id="ReportLink5" runat="server" /> <asp:Button id="Report5" Text="Open" OnClick="OnReport5" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
</form></body></html>
