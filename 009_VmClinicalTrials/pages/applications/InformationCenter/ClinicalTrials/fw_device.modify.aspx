<%@ Page Language="C#" Inherits="VmClinicalTrials.data_FWDevice_modify" %>
<html><head><title>Modify: FW device</title><%= License %><%= js_del %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" value="" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p>Date <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" /></p>
<p>DeviceID <asp:TextBox id="DeviceID" runat="server" /></p>
<p>PatientID <asp:TextBox id="PatientID" runat="server" /></p>
<p><asp:RadioButtonList id="SR" RepeatDirection="Horizontal" RepeatLayout="Flow" runat="server"><asp:ListItem>Sent</asp:ListItem><asp:ListItem>Returned</asp:ListItem></asp:RadioButtonList></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
