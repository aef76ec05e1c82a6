<%@ Page Language="C#" Inherits="VmInformationCenter.add2" %>
<html><head><title>New topic</title><%= License %></head><body><form runat="server">
<input type="hidden" id="suc" value="Your topic is added." runat="server" />
<p>Topic <asp:TextBox id="Title" runat="server" /></p>
<p>Pen name <asp:TextBox id="PenName" runat="server" /></p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="10" Columns="80" runat="server" /></p>
<p><asp:Button id="Submit" Text="Add" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p><a href="../search/search2.aspx">Topics</a></p>
</form></body></html>
