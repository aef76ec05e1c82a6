<%@ Page Language="C#" Inherits="VmBudgetControl.options" %>
<html><head><title>Budget options</title></head><body><form runat="server">
<p>First month of the financial year <asp:DropDownList id="first_month" runat="server">
<asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
</asp:DropDownList></p>
<p><asp:Button id="Submit" Text="Submit" OnClick="OnSubmit" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
<input type="hidden" id="mod" value="Saved." runat="server" /><input type="hidden" id="step" value="1" runat="server" />
</form></body></html>
