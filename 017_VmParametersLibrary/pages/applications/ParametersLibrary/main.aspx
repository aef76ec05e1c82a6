<%@ Page Language="C#" Inherits="VmParametersLibrary.driving_test_main" %>
<html><head><title>Parameter set</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="infoid" value="" runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<p>Chicane <asp:TextBox id="Chicane" runat="server" /></p>
<p>Straight <asp:TextBox id="Straight" runat="server" /></p>
<p>Total time <asp:TextBox id="TotalTime" runat="server" /></p>
<p>Number of trucks <asp:TextBox id="Truck" runat="server" /></p>
<p>Seed <asp:TextBox id="Seed" runat="server" /></p>
<p>Drive <asp:TextBox id="Drive" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="AllRelated" Text="Tests with this set" OnClick="OnAllRelated" runat="server" /></p>
</form></body></html>
