<%@ Page Language="C#" Inherits="VmStationeryManagement.take_out_modify" %>
<html><head><title>Modify stationery taken out</title></head><body><form runat="server">
<h3>Modify stationery taken out</h3>
<script type="text/javascript">
// lookup.aspx hands the chosen row ID to window.parent.returnValue; shown in a frame, that is this page.
function lookupStaff() {
  var f = document.getElementById('finder');
  f.style.display = '';
  f.src = 'lookup.aspx?keyword=' + encodeURIComponent(document.getElementById('StaffID1').value);
}
function staffPicked() {
  if (window.returnValue) { document.getElementById('sf_id1').value = window.returnValue; window.returnValue = null; document.getElementById('Lookup').click(); }
}
</script>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p>Item <asp:TextBox id="Item" runat="server" /> <asp:DropDownList id="ItemList" AutoPostBack="true" OnSelectedIndexChanged="OnItemListChange" runat="server" /></p>
<p>Staff <asp:TextBox id="Staff" runat="server" /> <asp:DropDownList id="StaffList" AutoPostBack="true" OnSelectedIndexChanged="OnStaffListChange" runat="server" /></p>
<p>Staff code <asp:TextBox id="StaffID1" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo2" runat="server" /> <input type="button" value="Find..." onclick="lookupStaff()" /> <asp:Button id="Lookup" Text="Lookup" OnClick="OnLookup" style="display:none" runat="server" /></p>
<iframe id="finder" style="display:none" width="500" height="200" onload="staffPicked()"></iframe>
<p>Number <asp:TextBox id="Num" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<input type="hidden" id="sf_id1" runat="server" />
<input type="hidden" id="sf_nm1" runat="server" />
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="(choose)" runat="server" />
<input type="hidden" id="max" value="The trial keeps at most 100 records in a department." runat="server" />
<input type="hidden" id="exi" value="This title is already used." runat="server" />
<input type="hidden" id="suc" value="Deleted." runat="server" />
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="infoid" runat="server" />
<%= js_del %><script type="text/javascript">if (_vm_del == 1) document.write("<p>Deleted.</p>");</script>
</form></body></html>
