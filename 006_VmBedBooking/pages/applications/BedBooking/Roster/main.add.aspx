<%@ Page Language="C#" Inherits="VmBedBooking.roster_add" %>
<html><head><title>Book a bed</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="suc" value="Successfully added." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" value="" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p>Date <asp:TextBox id="DT" runat="server" /> Bed <asp:TextBox id="Bed" runat="server" /></p>
<p>Morning <asp:TextBox id="Morning" runat="server" /></p>
<p>Afternoon <asp:TextBox id="Afternoon" runat="server" /></p>
<p>Evening <asp:TextBox id="Evening" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
