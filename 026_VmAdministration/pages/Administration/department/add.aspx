<%@ Page Language="C#" Inherits="VmAdministration.department_add" %>
<html><head><title>Add department</title></head><body><form runat="server">
<input type="hidden" id="msg1" value="Successfully added." runat="server" /><input type="hidden" id="msg2" value="The department is existed in the database." runat="server" />
<p>Category <asp:TextBox id="Category" runat="server" /></p>
<p>Department <asp:TextBox id="Department" runat="server" /></p>
<p><asp:CheckBox id="Forum" Text="Forum" runat="server" /></p>
<p><asp:CheckBox id="Individual" Text="Individual protect" runat="server" /> <asp:CheckBox id="Group" Text="Group protect" runat="server" /></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Button id="Return" Text="Return" OnClick="OnReturn" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
