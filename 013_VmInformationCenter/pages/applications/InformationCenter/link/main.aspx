<%@ Page Language="C#" Inherits="VmInformationCenter.link_main" %>
<html><head><title>File link</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>The file of this link cannot be shown (no such record, a wrong password, or a path outside the application).</p>
</form></body></html>
