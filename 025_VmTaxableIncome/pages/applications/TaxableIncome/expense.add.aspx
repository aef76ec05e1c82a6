<%@ Page Language="C#" Inherits="VmTaxableIncome.expense_add" %>
<html><head><title>Add expense</title><%= License %></head>
<body><form runat="server">
<h3>Add expense</h3>
<p>Title <asp:TextBox id="Title" runat="server" /> Directory <asp:TextBox id="DirectoryTree" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">Group <asp:DropDownList id="GroupID" runat="server"><asp:ListItem Value="" /></asp:DropDownList></asp:Panel>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p>Category <asp:TextBox id="ExpenseCategory" runat="server" /> <asp:DropDownList id="ExpenseCategoryList" AutoPostBack="true" OnSelectedIndexChanged="OnExpenseCategoryListChange" runat="server" /> <a href="expense_category.aspx">categories</a></p>
<p>Amount <asp:TextBox id="ExpenseAmount" runat="server" /> Private use <asp:TextBox id="Private" runat="server" /></p>
<p>Invoice <asp:TextBox id="InvoiceLink" runat="server" /> <asp:Button id="Invoice" Text="Open" OnClick="OnInvoice" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" />
<input type="hidden" id="sel" value="--" runat="server" />
<input type="hidden" id="infoid" runat="server" />
<input type="hidden" id="suc" value="Successfully added." runat="server" />
<input type="hidden" id="exi" value="The title is existed in the database." runat="server" />
<input type="hidden" id="mod" value="Successfully modified." runat="server" />
<input type="hidden" id="max" value="The trial holds at most 20 records in a department." runat="server" />
</form></body></html>
