<%@ Page Language="C#" Inherits="VmStationeryManagement.lookup" %>
<html><head><title>Find a staff member</title></head><body><form runat="server">
<h3>Find a staff member</h3>
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="20" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="StaffID" HeaderText="Staff code" />
<asp:BoundColumn DataField="Name" HeaderText="Name" />
<asp:ButtonColumn CommandName="Select" Text="Select" ButtonType="LinkButton" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
