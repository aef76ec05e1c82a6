<%@ Page Language="C#" Inherits="VmInformationCenter.Upload" %>
<html><head><title>Upload a file</title></head><body><form enctype="multipart/form-data" runat="server">
<p>File <input type="file" id="TheFile" runat="server" /></p>
<p>Save as (below the upload folder, e.g. docs/a.txt) <asp:TextBox id="ServerFilename" Columns="40" runat="server" /></p>
<p><asp:Button id="Submit" Text="Upload" OnClick="OnUpload" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
