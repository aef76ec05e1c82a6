<%@ Page Language="C#" Inherits="VmInformationCenter.detail_all" %>
<html><head><title>Dated list</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" runat="server" />
<input type="hidden" id="dt1" runat="server" /><input type="hidden" id="dt2" runat="server" />
<p><asp:Button id="Today" Text="Today" OnClick="OnToday" runat="server" /> <asp:Button id="Yesterday" Text="Yesterday" OnClick="OnYesterday" runat="server" />
 <asp:Button id="Last3" Text="Last 3 days" OnClick="OnLast3" runat="server" /> <asp:Button id="Last7" Text="Last 7 days" OnClick="OnLast7" runat="server" />
 <asp:Button id="Last30" Text="Last 30 days" OnClick="OnLast30" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>From <asp:DropDownList id="DA3" runat="server" /><asp:DropDownList id="DA2" runat="server" /><asp:DropDownList id="DA1" runat="server" />
 to <asp:DropDownList id="DB3" runat="server" /><asp:DropDownList id="DB2" runat="server" /><asp:DropDownList id="DB1" runat="server" />
 <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p><asp:Label id="TotalRecords" runat="server" /> records from <asp:Label id="StartDate" runat="server" /> to <asp:Label id="EndDate" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" SortExpression="DDate" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Title" HeaderText="Title" SortExpression="Title" />
<asp:ButtonColumn DataTextField="Directory" HeaderText="Directory" CommandName="Directory" SortExpression="Directory" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
