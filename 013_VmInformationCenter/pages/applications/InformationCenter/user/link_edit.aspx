<%@ Page Language="C#" Inherits="VmInformationCenter.user_link_edit" %>
<html><head><title>My links (one title;link a line)</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="suc" value="Successfully saved." runat="server" />
<p>My links (one title;link a line) <a href="link.aspx">back</a></p>
<p><asp:TextBox id="ed" TextMode="MultiLine" Rows="12" Columns="60" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
