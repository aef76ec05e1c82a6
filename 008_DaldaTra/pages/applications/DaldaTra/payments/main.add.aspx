<%@ Page Language="C#" Inherits="DaldaTra.book_payments_add" %>
<html><head><title>Payment</title></head>
<body><%= License %><form runat="server">
<h3>Payment <asp:Label id="TAdj" runat="server" /></h3>
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server"><asp:ListItem /></asp:DropDownList></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">Group <asp:DropDownList id="GroupID" runat="server"><asp:ListItem /></asp:DropDownList></asp:Panel>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p>Category <asp:TextBox id="PaymentCategory" runat="server" /> <asp:DropDownList id="PaymentCategoryList" AutoPostBack="true" OnSelectedIndexChanged="OnPaymentCategoryListChange" runat="server"><asp:ListItem /></asp:DropDownList></p>
<p>Method <asp:TextBox id="PaymentMethod" runat="server" /> <asp:DropDownList id="PaymentMethodList" AutoPostBack="true" OnSelectedIndexChanged="OnPaymentMethodListChange" runat="server"><asp:ListItem /></asp:DropDownList></p>
<p>Amount <asp:TextBox id="PaymentAmount" runat="server" /> <asp:Button id="B10" Text="GST 1/11" OnClick="On10" runat="server" /></p>
<p>Tax category <asp:TextBox id="TaxCategory" runat="server" /> <asp:DropDownList id="TaxCategoryList" AutoPostBack="true" OnSelectedIndexChanged="OnTaxCategoryListChange" runat="server"><asp:ListItem /></asp:DropDownList></p>
<p>GST <asp:TextBox id="TaxAmount" runat="server" /> <asp:DropDownList id="TaxRateList" AutoPostBack="true" OnSelectedIndexChanged="OnPTaxRateListChange" runat="server"><asp:ListItem /></asp:DropDownList></p>
<p><asp:CheckBox id="Capital" Text="Capital" runat="server" /> Private use % <asp:TextBox id="Private" runat="server" /></p>
<p>Invoice <asp:TextBox id="InvoiceLink" runat="server" /> <asp:Button id="Invoice" Text="Open invoice" OnClick="OnInvoice" runat="server" /></p>
<p>Other <asp:TextBox id="OtherInfo" TextMode="MultiLine" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="exi" value="The title exists already." runat="server" /><input type="hidden" id="suc" value="Saved." runat="server" /><input type="hidden" id="mod" value="Modified." runat="server" /><input type="hidden" id="max" value="The trial limit of records is reached." runat="server" /><input type="hidden" id="sel" value="(select)" runat="server" /><input type="hidden" id="tax" value="(rate)" runat="server" /><input type="hidden" id="adj" value="" runat="server" /><input type="hidden" id="infoid" value="" runat="server" />

</form></body></html>
