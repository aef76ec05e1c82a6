<%@ Page Language="C#" Inherits="VmInformationCenter.user_link" %>
<html><head><title>My links</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<asp:Table id="tb" CellPadding="6" runat="server" />
</form></body></html>
