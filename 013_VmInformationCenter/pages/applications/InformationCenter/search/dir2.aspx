<%@ Page Language="C#" Inherits="VmInformationCenter.directory" %>
<html><head><title>Directory</title><%= License %></head><body><form runat="server">
<input type="hidden" id="nokeyword" value="(no keyword)" runat="server" /><input type="hidden" id="thislevel" value="(this level)" runat="server" /><input type="hidden" id="keyword" runat="server" /><input type="hidden" id="level" runat="server" />
<p>Keyword <asp:TextBox id="edit" runat="server" /> <asp:Button id="Go" Text="Go" OnClick="OnGo" runat="server" /> <asp:Button id="Titles" Text="Titles" OnClick="OnTitle" runat="server" /> Keywords: <asp:Label id="Total" runat="server" /></p>
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" ShowHeader="false" PageSize="10" OnItemCommand="OnCommand" OnPageIndexChanged="ChangePage">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:ButtonColumn CommandName="Open0" DataTextField="0" />
<asp:ButtonColumn CommandName="Open1" DataTextField="1" />
<asp:ButtonColumn CommandName="Open2" DataTextField="2" />
<asp:ButtonColumn CommandName="Open3" DataTextField="3" />
<asp:ButtonColumn CommandName="Open4" DataTextField="4" />
<asp:ButtonColumn CommandName="Open5" DataTextField="5" />
</Columns>
</asp:DataGrid>
</form></body></html>
