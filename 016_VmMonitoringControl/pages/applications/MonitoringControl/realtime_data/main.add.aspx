<%@ Page Language="C#" Inherits="VmMonitoringControl.realtime_data_add" %>
<html><head><title>Realtime data panel: add</title><%= License %></head><body><form runat="server">
<h3>Realtime data panel: add</h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p>Server port <asp:TextBox id="ServerPort" runat="server" /></p>
<p>Scan time (ms) <asp:TextBox id="ScanTime" runat="server" /></p>
<p>I/O parameters (Controller;Point;AI|AO|DI|DO;Precision;Description)<br /><asp:TextBox id="IOParam" TextMode="MultiLine" Rows="8" Columns="60" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="(choose)" runat="server" />
<input type="hidden" id="max" value="The trial keeps at most 100 records in a department." runat="server" />
<input type="hidden" id="exi" value="This title is already used." runat="server" />
<input type="hidden" id="suc" value="Added." runat="server" />
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="infoid" runat="server" />
</form></body></html>
