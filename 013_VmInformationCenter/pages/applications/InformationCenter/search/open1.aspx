<%@ Page Language="C#" Inherits="VmInformationCenter.search_open1" %>
<html><head><title>Document</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Title <asp:TextBox id="Title" ReadOnly="true" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" ReadOnly="true" runat="server" /></p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="20" Columns="80" ReadOnly="true" runat="server" /></p>
<p><a href="javascript:history.go(-document.getElementById('step').value)">Back</a></p>
</form></body></html>
