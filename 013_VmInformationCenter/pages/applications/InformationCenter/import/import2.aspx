<%@ Page Language="C#" Inherits="VmInformationCenter.import2" %>
<html><head><title>Import by an index file</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="hdir" runat="server" /><input type="hidden" id="suc" value="Successfully imported." runat="server" />
<p>Index file (below the application folder; lines of file;title) <asp:TextBox id="Indexfile" Columns="40" runat="server" /></p>
<p>Files dated from <asp:DropDownList id="DA3" runat="server" /><asp:DropDownList id="DA2" runat="server" /><asp:DropDownList id="DA1" runat="server" />
 to <asp:DropDownList id="DB3" runat="server" /><asp:DropDownList id="DB2" runat="server" /><asp:DropDownList id="DB1" runat="server" /></p>
<p><asp:CheckBox id="SelNew" Text="Only files whose title is not in the department yet" runat="server" />
 <asp:Button id="GetFiles" Text="Get files" OnClick="OnGetFiles2" runat="server" /> <asp:Label id="Num" runat="server" /> files</p>
<p><asp:TextBox id="Files" TextMode="MultiLine" Rows="8" Columns="60" runat="server" /></p>
<p>When the title exists <asp:RadioButtonList id="ImportOption" RepeatDirection="Horizontal" RepeatLayout="Flow" runat="server">
<asp:ListItem Value="No Import" Selected="True">No import</asp:ListItem><asp:ListItem Value="New Virsion">New version</asp:ListItem><asp:ListItem Value="Override">Override (text files)</asp:ListItem></asp:RadioButtonList></p>
<p>Directory <asp:TextBox id="DirectoryTree" Columns="40" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p><asp:Button id="Import" Text="Import" OnClick="OnImport" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
