<%@ Page Language="C#" Inherits="VmInformationCenter.search_modify" %>
<html><head><title>Modify a document</title><%= License %><%= DeleteScript %>
<script type="text/javascript">window.onload = function () { if (_del == 1) { top.g_Refresh = 1; history.go(-document.getElementById('step').value); } };</script></head>
<body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="max" value="The trial holds at most 500 records." runat="server" /><input type="hidden" id="suc" value="Successfully added." runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<p>Link <asp:TextBox id="Link" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="15" Columns="80" runat="server" /></p>
<p><asp:Button id="Add" Text="Save as new" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" OnClientClick="return confirm('Delete this document?')" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p><a href="javascript:history.go(-document.getElementById('step').value)">Back</a></p>
</form></body></html>
