<%@ Page Language="C#" Inherits="VmClinicalTrials.records_all" %>
<html><head><title>All records</title></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" />
<p>From <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" />
 to <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" />
 <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p><asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" />: <asp:Label id="TotalRecords" runat="server" /> records</p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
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
