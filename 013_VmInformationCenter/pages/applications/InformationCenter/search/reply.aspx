<%@ Page Language="C#" Inherits="VmInformationCenter.reply" %>
<html><head><title>Reply</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="rep" value="Your reply is added." runat="server" />
<p>Topic <asp:TextBox id="Title" ReadOnly="true" runat="server" /></p>
<p>Pen name <asp:TextBox id="PenName" runat="server" /></p>
<p><asp:TextBox id="Information" TextMode="MultiLine" Rows="10" Columns="80" runat="server" /></p>
<p><asp:Button id="Submit" Text="Reply" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<p><a href="javascript:history.go(-document.getElementById('step').value)">Back</a></p>
</form></body></html>
