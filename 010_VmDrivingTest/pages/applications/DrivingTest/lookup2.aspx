<%@ Page Language="C#" Inherits="VmDrivingTest.lookup2" %>
<html><head><title>Parameter sets</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="50" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="Name" HeaderText="Title" /><asp:BoundColumn DataField="Chicane" HeaderText="Chicane" /><asp:BoundColumn DataField="Straight" HeaderText="Straight" /><asp:BoundColumn DataField="TotalTime" HeaderText="Total time" /><asp:BoundColumn DataField="Truck" HeaderText="Trucks" />
<asp:ButtonColumn Text="Select" />
</Columns>
</asp:DataGrid>
</form></body></html>
