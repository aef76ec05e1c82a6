<%@ Page Language="C#" Inherits="VmPatientInformation.overview_address" %>
<html><head><title>Patients: address</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="sort" value="" runat="server" /><input type="hidden" id="dt1" value="" runat="server" /><input type="hidden" id="dt2" value="" runat="server" />
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" />
 to <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" />
 <asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /> <asp:Button id="All" Text="All" OnClick="OnAll" runat="server" /></p>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> Group <asp:TextBox id="Group" runat="server" /> <asp:DropDownList id="GroupList" AutoPostBack="true" OnSelectedIndexChanged="OnGroupListChange" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<p><asp:Label id="StartDate" runat="server" /> - <asp:Label id="EndDate" runat="server" />: <asp:Label id="Total" runat="server" /> patients</p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
 OnItemCommand="OnCommand" OnSortCommand="OnSort" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="PatientID" HeaderText="PatientID" SortExpression="PatientID" />
<asp:BoundColumn DataField="RD" HeaderText="RD" SortExpression="RD" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundColumn DataField="Address" HeaderText="Address" SortExpression="Address" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
</form></body></html>
