<%@ Page Language="C#" Inherits="VmDrivingTest.lookup1" %>
<html><head><title>Patients</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" />
<p>Keyword <asp:TextBox id="Keyword" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="50" OnItemDataBound="Item_Bound_r">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="ID" />
<asp:BoundColumn DataField="PatientID" HeaderText="Patient ID" /><asp:BoundColumn DataField="Name" HeaderText="Name" />
<asp:ButtonColumn Text="Select" />
</Columns>
</asp:DataGrid>
</form></body></html>
