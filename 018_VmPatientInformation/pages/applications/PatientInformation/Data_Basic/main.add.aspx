<%@ Page Language="C#" Inherits="VmPatientInformation.basic_add" %>
<html><head><title>Add a patient</title><%= License %></head><body><form runat="server">
<input type="hidden" id="step" value="1" runat="server" /><input type="hidden" id="sel" value="(choose)" runat="server" /><input type="hidden" id="max" value="The number of records is over the limit of the trial version." runat="server" /><input type="hidden" id="exi" value="The title is existed in the database." runat="server" /><input type="hidden" id="suc" value="Successfully added." runat="server" /><input type="hidden" id="mod" value="Successfully modified." runat="server" /><input type="hidden" id="infoid" value="" runat="server" /><input type="hidden" id="eid" value="The patient ID is existed in the database." runat="server" />
<p>Title <asp:TextBox id="Title" runat="server" /></p>
<p>Directory <asp:TextBox id="DirectoryTree" runat="server" /> <asp:DropDownList id="DirectoryTreeList" AutoPostBack="true" OnSelectedIndexChanged="OnDirectoryTreeListChanged" runat="server" /></p>
<asp:Panel id="pv" runat="server">View password <asp:TextBox id="PWV" runat="server" /></asp:Panel>
<asp:Panel id="pe" runat="server">Edit password <asp:TextBox id="PWE" runat="server" /></asp:Panel>
<asp:Panel id="gp" runat="server">User group <asp:DropDownList id="GroupID" runat="server" /></asp:Panel>
<p>Patient ID <asp:TextBox id="PatientID" runat="server" /></p>
<p>Medicare ID <asp:TextBox id="MedicareID" runat="server" /></p>
<p>Surname <asp:TextBox id="Surname" runat="server" /></p>
<p>Given names <asp:TextBox id="Givennames" runat="server" /></p>
<p>Sex <asp:RadioButton id="sex1" GroupName="Sex" Text="Male" Checked="true" runat="server" /> <asp:RadioButton id="sex2" GroupName="Sex" Text="Female" runat="server" /></p>
<p>Registered <asp:DropDownList id="DA1" runat="server" /> <asp:DropDownList id="DA2" runat="server" /> <asp:DropDownList id="DA3" runat="server" /></p>
<p>Born <asp:DropDownList id="DB1" runat="server" /> <asp:DropDownList id="DB2" runat="server" /> <asp:DropDownList id="DB3" runat="server" /></p>
<p>Address <asp:TextBox id="Address" runat="server" /></p>
<p>Work phone <asp:TextBox id="Workphone" runat="server" /></p>
<p>Home phone <asp:TextBox id="Homephone" runat="server" /></p>
<p>Mobile phone <asp:TextBox id="Mobilephone" runat="server" /></p>
<p>Fax <asp:TextBox id="Faxnumber" runat="server" /></p>
<p>E-mail <asp:TextBox id="Email" runat="server" /></p>
<p>Group <asp:TextBox id="Group" runat="server" /> <asp:DropDownList id="GroupList" AutoPostBack="true" OnSelectedIndexChanged="OnGroupListChange" runat="server" /></p>
<p>Other information <asp:TextBox id="OtherInfo" runat="server" /></p>
<p><asp:Button id="Add" Text="Add" OnClick="OnAdd" runat="server" /> <asp:Button id="Modify" Text="Modify" OnClick="OnModify" runat="server" /> <asp:Label id="Msg" runat="server" /></p>
</form></body></html>
