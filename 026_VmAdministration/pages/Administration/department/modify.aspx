<%@ Page Language="C#" Inherits="VmAdministration.department_modify" %>
<html><head><title>Modify department</title></head><body><form runat="server">
<p>Category <asp:TextBox id="Category" runat="server" /></p>
<p>Department <asp:TextBox id="Department" runat="server" /></p>
<p><asp:CheckBox id="Individual" Text="Individual protect" runat="server" /> <asp:CheckBox id="Group" Text="Group protect" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Button id="Return" Text="Return" OnClick="OnReturn" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
