<%@ Page Language="C#" Inherits="VmStockTransaction.buy_modify" %>
<html><head><title>Modify a buy</title></head><body><form runat="server">
<h3>Modify a buy</h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p>Symbol <asp:TextBox id="Symbol" runat="server" /></p>
<p>Stock name <asp:TextBox id="StockName" runat="server" /></p>
<p>Price <asp:TextBox id="Price" runat="server" /></p>
<p>Quantity <asp:TextBox id="Quantity" runat="server" /></p>
<p>Expense <asp:TextBox id="Expense" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<asp:Panel id="pv" runat="server"><p>View password <asp:TextBox id="PWV" runat="server" /></p></asp:Panel>
<asp:Panel id="pe" runat="server"><p>Edit password <asp:TextBox id="PWE" runat="server" /></p></asp:Panel>
<asp:Panel id="gp" runat="server"><p>Group <asp:DropDownList id="GroupID" runat="server" /></p></asp:Panel>
<p><asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Button id="Delete" Text="Delete" OnClick="OnDelete" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="(choose)" runat="server" />
<input type="hidden" id="max" value="The trial keeps at most 50 records in a department." runat="server" />
<input type="hidden" id="exi" value="This title is already used." runat="server" />
<input type="hidden" id="suc" value="Deleted." runat="server" />
<input type="hidden" id="mod" value="Saved." runat="server" />
<input type="hidden" id="infoid" runat="server" />
<%= js_del %><script type="text/javascript">if (_vm_del == 1) document.write("<p>Deleted.</p>");</script>
</form></body></html>
