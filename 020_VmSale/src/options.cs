/*
 * Edits the SEL_OPTS setting record, whose I_Y and C_M items name the inventory and customer
 * departments the sale pages query. init_page shows the stored department names and disables
 * Submit when may_super is false. OnSubmit rejects a name whose department ID is 0 and otherwise
 * saves both IDs through on_modify_system.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRANEX;

namespace VmSale
{
	public class options:common0
	{
		protected override void init_page() 
		{	
			DataRow row=get_row(SEL_OPTS);
			if (row!=null)
			{
				XmlDocument doc = get_xml_information(row);
				set_textbox("Inventory",get_department_name(GetItem(doc,"I_Y")));
				set_textbox("Custom",get_department_name(GetItem(doc,"C_M")));
			}
			if (!may_super())
			{
				Button submit = (Button)FindControl("Submit");
				submit.Enabled=false;
			}
		}

		protected override void CreateInfo(XmlDocument doc)
		{
			AddItem(doc,"I_Y",get_department_id(get_textbox("Inventory")).ToString());
			AddItem(doc,"C_M",get_department_id(get_textbox("Custom")).ToString());
		}
		public void OnSubmit(object s, EventArgs e)
		{
			int did1=get_department_id(get_textbox("Inventory"));
			int did2=get_department_id(get_textbox("Custom"));
			if (did1==0 || did2==0) {set_label("Msg","Wrong department.");}
			else on_modify_system(SEL_OPTS,CreateInfo());
		}
	}
}
