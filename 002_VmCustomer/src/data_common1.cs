/*
 * Maps the nine customer textboxes to XML items with short keys, in both directions. CreateInfo
 * writes the items and SetPage reads them back, and the overview pages read the same keys. OnAdd
 * saves a new record under CTM_DATA.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace VmCustomer
{
	public class data_common1 : common0
	{
		protected override void CreateInfo(XmlDocument doc)
		{
			AddItem(doc,"N_M", get_textbox("Name"));
			AddItem(doc,"G_P", get_textbox("Group"));
			AddItem(doc,"A_D", get_textbox("Address"));
			AddItem(doc,"W_P", get_textbox("Workphone"));
			AddItem(doc,"M_P", get_textbox("Mobilephone"));
			AddItem(doc,"F_X", get_textbox("Faxnumber"));
			AddItem(doc,"E_M", get_textbox("Email"));
			AddItem(doc,"C_I", get_textbox("CustomerInfo"));
			AddItem(doc,"O_I", get_textbox("OtherInfo"));
		}

		protected void SetPage(XmlDocument doc)
		{
			set_textbox("Name",GetItem(doc,"N_M"));
			set_textbox("Group",GetItem(doc,"G_P"));
			set_textbox("Address",GetItem(doc,"A_D"));
			set_textbox("Workphone",GetItem(doc,"W_P"));
			set_textbox("Mobilephone",GetItem(doc,"M_P"));
			set_textbox("Faxnumber",GetItem(doc,"F_X"));
			set_textbox("Email",GetItem(doc,"E_M"));
			set_textbox("CustomerInfo",GetItem(doc,"C_I"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));
		}
		protected void OnAdd(Object s, EventArgs e)
		{
			// When MessageNum(50) fails, the hidden value "max" is shown in the Msg label and
			// nothing is saved.
			if(!MessageNum(50))show_hidden_value_on_lable("max","Msg"); 
			else on_add_with_pid(CTM_DATA, CreateInfo());
		}
		
		protected void OnGroupListChange(Object s, EventArgs e)
		{
			// Picking a group copies it into the Group textbox, which CreateInfo then stores as
			// G_P.
			set_list_to_textbox("GroupList","Group");
		}
	}
}
