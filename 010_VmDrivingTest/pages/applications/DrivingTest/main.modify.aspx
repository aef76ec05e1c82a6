<%@ Page Language="C#" Inherits="VmDrivingTest.data_modify" %>
<html><head><title>Modify a driving test</title><%= License %><%= js_del %><script>
var lk_n = 0;
function pick(n) { lk_n = n; var f = document.getElementById("lookup"); f.src = "lookup" + n + ".aspx"; f.style.display = ""; }
Object.defineProperty(window, "returnValue", { configurable: true, set: function (v) {
  document.getElementById("lk_id" + lk_n).value = v; document.getElementById("Go" + lk_n).click(); } });
</script></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="max" value="The number of records is over the limit of the trial version." runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="suc" value="Successfully added." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" value="" runat="server" /><input type="hidden" id="lk_id1" value="" runat="server" /><input type="hidden" id="lk_nm1" value="" runat="server" /><input type="hidden" id="lk_id2" value="" runat="server" /><input type="hidden" id="lk_nm2" value="" runat="server" /><input type="hidden" id="lk_id3" value="" runat="server" /><input type="hidden" id="lk_nm3" value="" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p>Simulator <asp:DropDownList id="simulator" runat="server" /></p>
<p>Patient ID <asp:Label id="PatientID" runat="server" /> Name <asp:TextBox id="PatientName" runat="server" /> Birth date <asp:Label id="PatientDOB" runat="server" />
 <input type="button" value="Pick" onclick="pick(1)" /> <asp:Button id="Go1" Text="Link" OnClick="OnGo1" style="display:none" runat="server" /> <asp:Button id="Clear1" Text="Clear" OnClick="OnClear1" runat="server" /> <asp:Button id="PatientDetail" Text="Patient" OnClick="OnPatientDetail" runat="server" /></p>
<p>Parameter set <asp:Label id="ParametersTitle" runat="server" />
 <input type="button" value="Pick" onclick="pick(2)" /> <asp:Button id="Go2" Text="Link" OnClick="OnGo2" style="display:none" runat="server" /> <asp:Button id="Clear2" Text="Clear" OnClick="OnClear2" runat="server" /></p>
<p>Chicane <asp:TextBox id="Chicane" runat="server" /></p>
<p>Straight <asp:TextBox id="Straight" runat="server" /></p>
<p>Total time <asp:TextBox id="TotalTime" runat="server" /></p>
<p>Number of trucks <asp:TextBox id="Truck" runat="server" /></p>
<p>Seed <asp:TextBox id="Seed" runat="server" /></p>
<p>Drive <asp:RadioButtonList id="Drive" RepeatDirection="Horizontal" runat="server"><asp:ListItem>Left</asp:ListItem><asp:ListItem>Right</asp:ListItem></asp:RadioButtonList></p>
<p>Staff ID <asp:Label id="StaffID" runat="server" /> Name <asp:TextBox id="StaffName" runat="server" />
 <input type="button" value="Pick" onclick="pick(3)" /> <asp:Button id="Go3" Text="Link" OnClick="OnGo3" style="display:none" runat="server" /> <asp:Button id="Clear3" Text="Clear" OnClick="OnClear3" runat="server" /> <asp:Button id="StaffDetail" Text="Staff" OnClick="OnStaffDetail" runat="server" /></p>
<p>Report 1 <asp:TextBox id="ReportLink1" runat="server" /> <asp:Button id="DefaultName1" Text="Default" OnClick="OnDefaultName1" runat="server" /></p>
<p>Report 2 <asp:TextBox id="ReportLink2" runat="server" /> <asp:Button id="DefaultName2" Text="Default" OnClick="OnDefaultName2" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form><iframe id="lookup" style="display:none" width="100%" height="300"></iframe></body></html>
