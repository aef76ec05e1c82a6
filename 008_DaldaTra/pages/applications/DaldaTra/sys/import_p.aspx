<%@ Page Language="C#" Inherits="DaldaTra.import_p" %>
<html><head><title>Import payments</title></head>
<body><form runat="server">
<h3>Import payments</h3>
<p>Folder <asp:TextBox id="Dir" runat="server" /> Pattern <asp:TextBox id="Pattern" runat="server" /> <asp:Button id="GetFiles" Text="Get files" OnClick="OnGetFiles" runat="server" /></p>
<p>Modified from <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /> to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" /></p>
<p>Index file <asp:TextBox id="Indexfile" runat="server" /> <asp:Button id="GetFiles2" Text="Get files from index" OnClick="OnGetFiles2" runat="server" /></p>
<p><asp:CheckBox id="SelNew" Text="New files only" runat="server" /></p>
<p><asp:TextBox id="Files" TextMode="MultiLine" Rows="10" Columns="60" runat="server" /> <asp:Label id="Num" runat="server" /></p>
<p>Existing title <asp:RadioButtonList id="ImportOption" RepeatDirection="Horizontal" runat="server"><asp:ListItem Selected="True">No Import</asp:ListItem><asp:ListItem>New Virsion</asp:ListItem></asp:RadioButtonList></p>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server"><asp:ListItem /></asp:DropDownList></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">Group <asp:DropDownList id="GroupID" runat="server"><asp:ListItem /></asp:DropDownList></asp:Panel>
<p><asp:Button id="Import" Text="Import" OnClick="OnImport" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="hdir" value="" runat="server" /><input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" />
</form></body></html>
