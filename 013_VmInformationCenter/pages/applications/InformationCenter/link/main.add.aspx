<%@ Page Language="C#" Inherits="VmInformationCenter.link_add" %>
<html><head><title>Add a file link</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="infoid" runat="server" />
<input type="hidden" id="suc" value="Successfully added." runat="server" /><input type="hidden" id="exi" value="The title is existed." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" />
<p>Title <asp:TextBox id="Title" Columns="60" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" Columns="40" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<p>File (below the application folder) <asp:TextBox id="Path" Columns="50" runat="server" /></p>
<p>Content type <asp:TextBox id="Type" runat="server" /> <asp:DropDownList id="TypeList" AutoPostBack="true" OnSelectedIndexChanged="OnTypeListChanged" runat="server">
<asp:ListItem Value="">(choose)</asp:ListItem><asp:ListItem>text/plain</asp:ListItem><asp:ListItem>text/html</asp:ListItem><asp:ListItem>application/pdf</asp:ListItem><asp:ListItem>image/png</asp:ListItem><asp:ListItem>image/jpeg</asp:ListItem><asp:ListItem>application/octet-stream</asp:ListItem></asp:DropDownList></p>
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
