<%@ Page Language="C#" Inherits="VmScoringInformation.data_modify" %>
<html><head><title>Modify a scoring record</title><%= License %><%= js_del %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" value="" runat="server" /><input type="hidden" id="pt_id" value="" runat="server" /><input type="hidden" id="sf_id1" value="" runat="server" /><input type="hidden" id="sf_id2" value="" runat="server" /><input type="hidden" id="lk_id1" value="" runat="server" /><input type="hidden" id="lk_id2" value="" runat="server" /><input type="hidden" id="lk_id3" value="" runat="server" /><input type="hidden" id="lk_nm1" value="" runat="server" /><input type="hidden" id="lk_nm2" value="" runat="server" /><input type="hidden" id="lk_nm3" value="" runat="server" />
<script>function pick(n,url){window.returnValue="";var f=document.getElementById("lookup");f.src=url;f.style.display="block";var t=setInterval(function(){if(window.returnValue){clearInterval(t);f.style.display="none";document.getElementById("lk_id"+n).value=window.returnValue;document.getElementById("Go"+n).click();}},300);}</script>
<iframe id="lookup" style="display:none" width="100%" height="300"></iframe>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p>Date of study <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" /></p>
<p>Patient <asp:TextBox id="PatientName" runat="server" /> <input type="button" value="Pick" onclick="pick(1,'../DrivingTest/lookup1.aspx')" /> <asp:Button id="Go1" Text="Go" OnClick="OnGo1" style="display:none" runat="server" /> <asp:Button id="Clear1" Text="Clear" OnClick="OnClear1" runat="server" /> <asp:Button id="PatientDetail" Text="Details" OnClick="OnPatientDetail" runat="server" /></p>
<p>Room/bed <asp:TextBox id="RoomBed" runat="server" /> <asp:DropDownList id="RoomBedList" AutoPostBack="true" OnSelectedIndexChanged="OnRoomBedListChange" runat="server" /></p>
<p>Study type <asp:TextBox id="StudyType" runat="server" /> <asp:DropDownList id="StudyTypeList" AutoPostBack="true" OnSelectedIndexChanged="OnStudyTypeListChange" runat="server" /></p>
<p>Night tech <asp:TextBox id="NightTech" runat="server" /> <asp:DropDownList id="NightTechList" AutoPostBack="true" OnSelectedIndexChanged="OnNightTechListChange" runat="server" /> <input type="button" value="Pick" onclick="pick(2,'../DrivingTest/lookup3.aspx')" /> <asp:Button id="Go2" Text="Go" OnClick="OnGo2" style="display:none" runat="server" /> <asp:Button id="Clear2" Text="Clear" OnClick="OnClear2" runat="server" /> <asp:Button id="Staff1Detail" Text="Details" OnClick="OnStaff1Detail" runat="server" /></p>
<p>Scorer <asp:TextBox id="Scorer" runat="server" /> <asp:DropDownList id="ScorerList" AutoPostBack="true" OnSelectedIndexChanged="OnScorerListChange" runat="server" /> <input type="button" value="Pick" onclick="pick(3,'../DrivingTest/lookup3.aspx')" /> <asp:Button id="Go3" Text="Go" OnClick="OnGo3" style="display:none" runat="server" /> <asp:Button id="Clear3" Text="Clear" OnClick="OnClear3" runat="server" /> <asp:Button id="Staff2Detail" Text="Details" OnClick="OnStaff2Detail" runat="server" /></p>
<p><asp:CheckBox id="ScorerCheck" Text="Scoring finished" runat="server" /></p>
<p>AQ number <asp:TextBox id="AQNO" runat="server" /></p>
<p>DVD <asp:TextBox id="DVD" runat="server" /> <asp:CheckBox id="DVDCheck" Text="DVD checked" runat="server" /></p>
<p>Report link 1 <asp:TextBox id="ReportLink1" runat="server" /></p>
<p>Report link 2 <asp:TextBox id="ReportLink2" runat="server" /></p>
<p>Report link 3 <asp:TextBox id="ReportLink3" runat="server" /></p>
<p>Report link 4 <asp:TextBox id="ReportLink4" runat="server" /></p>
<p>Report link 5 <asp:TextBox id="ReportLink5" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
