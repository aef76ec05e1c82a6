<%@ Page Language="C#" Inherits="VmSchedule.panel" %>
<html><head><title>Day planner</title></head><body><form runat="server">
<h3>Day planner</h3>
<p>Staff <asp:TextBox id="Staff" runat="server" /> <asp:DropDownList id="StaffList" AutoPostBack="true" OnSelectedIndexChanged="OnStaffListChange" runat="server" /></p>
<p>Date <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" /></p>
<p><asp:Button id="Refresh" Text="Refresh" OnClick="OnRefresh" runat="server" /> <asp:Button id="PreviousDay" Text="Previous day" OnClick="OnPreviousDay" runat="server" /> <asp:Button id="NextDay" Text="Next day" OnClick="OnNextDay" runat="server" /></p>
<p><asp:Label id="StaffName" runat="server" />, <asp:Label id="Date" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" OnItemCommand="OnCommand2" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound2">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Time" HeaderText="Time" />
<asp:BoundColumn DataField="Content" HeaderText="Content" />
<asp:ButtonColumn CommandName="View" Text="View" />
<asp:ButtonColumn CommandName="Edit" Text="Edit" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="sort" value="" runat="server" />
<input type="hidden" id="sel" value="(choose)" runat="server" />
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
