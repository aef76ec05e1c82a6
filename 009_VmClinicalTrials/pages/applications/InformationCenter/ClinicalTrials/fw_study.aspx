<%@ Page Language="C#" Inherits="VmClinicalTrials.data_FWStudy_main" %>
<html><head><title>FW study</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Date <asp:TextBox id="DT" runat="server" /></p>
<p>PatientID <asp:TextBox id="PatientID" runat="server" /></p>
<p>StudyNumber <asp:TextBox id="StudyNumber" runat="server" /></p>
<p><asp:CheckBox id="AnalysedCheck" Text="Analysed" runat="server" /> <asp:CheckBox id="SavedCheck" Text="Saved" runat="server" /> <asp:CheckBox id="SentCheck" Text="Sent" runat="server" /> </p>
<p>Report link 1 <asp:TextBox id="ReportLink1" runat="server" /> <asp:Button id="Report1" Text="Open" OnClick="OnReport1" runat="server" /></p>
<p>Report link 2 <asp:TextBox id="ReportLink2" runat="server" /> <asp:Button id="Report2" Text="Open" OnClick="OnReport2" runat="server" /></p>
<p>Report link 3 <asp:TextBox id="ReportLink3" runat="server" /> <asp:Button id="Report3" Text="Open" OnClick="OnReport3" runat="server" /></p>
<p>Report link 4 <asp:TextBox id="ReportLink4" runat="server" /> <asp:Button id="Report4" Text="Open" OnClick="OnReport4" runat="server" /></p>
<p>Report link 5 <asp:TextBox id="ReportLink5" runat="server" /> <asp:Button id="Report5" Text="Open" OnClick="OnReport5" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
</form></body></html>
