/*
 * Backs the pages that show, add and modify one address entry, stored as a single XML document.
 * CreateInfo reads eleven textboxes into child elements of a root element under short tags, and
 * SetPage writes the same tags back into the same textboxes. The overview pages read these tags
 * too, so the tag names must stay in step. The three page classes differ only in init_page, which
 * decides which password is checked and which buttons stay enabled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;
using IXRANEX;

namespace VmAddressBook
{
	public class data_common1 : common0
	{
		protected void OnGroupListChange(object sender, EventArgs e)
		{
			// Picking a group copies the list selection into the Group textbox, which CreateInfo
			// then saves under G_P.
			set_list_to_textbox("GroupList","Group");
		}
        
		protected override string CreateInfo()
		{
			XmlDocument xd=new XmlDocument ();
			string empty="<root></root>";

			// Starts from an empty root, so every AddItem call appends one element per field.
			xd.Load(new StringReader(empty)); 
			AddItem(xd,"G_P",get_textbox("Group"));
			AddItem(xd,"N_M",get_textbox("Name"));
			AddItem(xd,"A_D",get_textbox("Address"));
			AddItem(xd,"W_P",get_textbox("Workphone"));
			AddItem(xd,"H_P",get_textbox("Homephone"));
			AddItem(xd,"M_P",get_textbox("Mobilephone"));
			AddItem(xd,"F_X",get_textbox("Faxnumber"));
			AddItem(xd,"E_M",get_textbox("Email"));
			AddItem(xd,"W_B",get_textbox("Web"));
			AddItem(xd,"W_K",get_textbox("Work"));
			AddItem(xd,"O_I",get_textbox("OtherInfo"));
			
			StringWriter sw=new StringWriter ();
			xd.Save (sw);
			return sw.ToString ();
			}

		/// <summary>
		/// Mirrors CreateInfo tag for tag; a tag missing here leaves that textbox unfilled on view
		/// and modify.
		/// </summary>
		protected void SetPage(XmlDocument doc)
		{
			set_textbox("Group",GetItem(doc,"G_P"));
			set_textbox("Name",GetItem(doc,"N_M"));
			set_textbox("Address",GetItem(doc,"A_D"));
			set_textbox("Workphone",GetItem(doc,"W_P"));
			set_textbox("Homephone",GetItem(doc,"H_P"));
			set_textbox("Mobilephone",GetItem(doc,"M_P"));
			set_textbox("Faxnumber",GetItem(doc,"F_X"));
			set_textbox("Email",GetItem(doc,"E_M"));
			set_textbox("Web",GetItem(doc,"W_B"));
			set_textbox("Work",GetItem(doc,"W_K"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));			
		}
		
		protected void OnAdd(object s,EventArgs e)
		{
			// MessageNum(100) refuses once the licence limit is reached, and the hidden "max" text
			// is shown in the Msg label instead of adding.
			if (!MessageNum(100)) show_hidden_value_on_lable("max","Msg");
			else on_add_with_pid(ADB_DATA,CreateInfo());		
		}

	}
    
	public class data_main : data_common1
	{
		protected override void init_page()
		{

			DataRow dr=row;
			if (dr!=null)
			{
				// On a view password mismatch the method returns before any field is filled, so
				// the page stays empty.
				if (!match_pw(Request.QueryString["PW"],dr["PWView"])) return;
				main_title_directorytree=dr;

				XmlDocument xd=get_xml_information(dr);
				SetPage(xd);
    	}
		}
	}
	
	public class data_add : data_common1
	{
		protected override void init_page()
		{
			init_title();
			set_info_to_list(ADB_GPLT,"GroupList");		
     	disable_button("Modify");
			// Add stays enabled only when may_post allows it; Modify is always disabled on this
			// page.
			if (!may_post()) disable_button("Add");
		}
	}

	public class data_modify : data_common1
	{
		protected override void init_page()
		{
			init_title();
			set_info_to_list(ADB_GPLT,"GroupList");		
			DataRow dr=row;
			if (dr!=null)
			{
				// Modify checks PWEdit rather than PWView.
				if (!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;

				// The entry's ID is kept in the hidden "infoid" field so that a later postback
				// knows which record to change.
				set_hidden_value("infoid",((int)dr["ID"]).ToString());
				modify_title_directorytree=dr;

				XmlDocument xd=get_xml_information(dr);
				SetPage(xd);
    	}
		}
	}

}
