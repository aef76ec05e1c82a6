<%@ Page Language="C#" Inherits="VmBedBooking.tool_roster_view" %>
<html><head><title>Bed roster</title><%= License %></head><body><form runat="server">
<h3><asp:Label id="BusinessName" runat="server" /></h3>
<p>From <asp:DropDownList id="DA3" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA1" runat="server" />
to <asp:DropDownList id="DB3" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB1" runat="server" />
<asp:Button id="Period" Text="Period" OnClick="OnPeriod" runat="server" /></p>
<p>Bed roster, <asp:Label id="StartDate" runat="server" /> to <asp:Label id="EndDate" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" PageSize="100" OnItemCommand="OnCommand">
<Columns>
<asp:BoundColumn DataField="ID" Visible="false" />
<asp:BoundColumn DataField="DDate" HeaderText="Date" />
<asp:ButtonColumn DataTextField="Bed1" CommandName="Bed1" HeaderText="Bed 1" />
<asp:ButtonColumn DataTextField="Bed2" CommandName="Bed2" HeaderText="Bed 2" />
<asp:ButtonColumn DataTextField="Bed3" CommandName="Bed3" HeaderText="Bed 3" />
<asp:ButtonColumn DataTextField="Bed4" CommandName="Bed4" HeaderText="Bed 4" />
<asp:ButtonColumn DataTextField="Bed5" CommandName="Bed5" HeaderText="Bed 5" />
<asp:ButtonColumn DataTextField="Bed6" CommandName="Bed6" HeaderText="Bed 6" />
<asp:ButtonColumn DataTextField="Bed7" CommandName="Bed7" HeaderText="Bed 7" />
<asp:ButtonColumn DataTextField="Bed8" CommandName="Bed8" HeaderText="Bed 8" />
</Columns>
</asp:DataGrid>
<input type="hidden" id="dt1" runat="server" /><input type="hidden" id="dt2" runat="server" />
<input type="hidden" id="sort" runat="server" /><input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
