<%@ Page Language="C#" Inherits="VmScoringInformation.monthly_nighttech" %>
<html><head><title>Records per month of a night tech</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" />
 to <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" />
 <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Night tech <asp:TextBox id="Field" runat="server" /> <asp:DropDownList id="FieldList" AutoPostBack="true" OnSelectedIndexChanged="OnFieldListChange" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p><asp:Label id="NM" runat="server" />, <asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" />: <asp:Label id="Total" runat="server" /> records</p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="DDate" HeaderText="DDate" SortExpression="DDate" DataFormatString="{0:y}" />
<asp:BoundColumn DataField="Number" HeaderText="Number" SortExpression="Number" />
</Columns>
</asp:DataGrid>
</form></body></html>
