<%@ Page Language="C#" Inherits="VmMonitoringControl.historical_trend_modify" %>
<html><head><title>Historical trend: modify</title><%= License %></head><body><form runat="server">
<h3>Historical trend: modify</h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p>Data table <asp:TextBox id="DBTable" runat="server" /></p>
<p>Y max <asp:TextBox id="YMax" runat="server" /></p>
<p>Y min <asp:TextBox id="YMin" runat="server" /></p>
<p>Y format <asp:TextBox id="YFormat" runat="server" /></p>
<p>X format (a day or less) <asp:TextBox id="XFormat" runat="server" /></p>
<p>X format (longer) <asp:TextBox id="XFormat2" runat="server" /></p>
<p>Items (ID;0xRRGGBB;Description)<br /><asp:TextBox id="IOParam" TextMode="MultiLine" Rows="8" Columns="60" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="(choose)" runat="server" />
<input type="hidden" id="max" value="The trial keeps at most 100 records in a department." runat="server" />
<input type="hidden" id="exi" value="This title is already used." runat="server" />
<input type="hidden" id="suc" value="Added." runat="server" />
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="infoid" runat="server" />
<%= js_del %><script type="text/javascript">if (_vm_del == 1) document.write("<p>Deleted.</p>");</script>
</form></body></html>
