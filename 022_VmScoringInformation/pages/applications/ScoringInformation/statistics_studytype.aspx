<%@ Page Language="C#" Inherits="VmScoringInformation.statistics_studytype" %>
<html><head><title>Records per study type</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" />
 to <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" />
 <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p><asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" />: <asp:Label id="Total" runat="server" /> records</p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="DField" HeaderText="DField" SortExpression="DField" />
<asp:BoundColumn DataField="Number" HeaderText="Number" SortExpression="Number" />
</Columns>
</asp:DataGrid>
</form></body></html>
