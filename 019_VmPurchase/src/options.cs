/*
 * Settings page that maps the module's inventory (I_Y) and supplier (S_P) stores to departments.
 * It shows the saved ids as department names and disables Submit when may_super is false. It saves
 * only when both names resolve to a nonzero department id.
 */
using System;
using System.Data ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Xml ;

namespace VmPurchase
{
	public class options : common0
	{
		protected override void init_page()
		{
			DataRow row=get_row(BUY_OPTS);
			if (row!=null)
			{
				XmlDocument doc=get_xml_information(row);

				set_textbox("Inventory",get_department_name(GetItem(doc,"I_Y")));
				set_textbox("Supplier",get_department_name(GetItem(doc,"S_P")));
			}

			if (!may_super())
			{
				Button SaveChanges=(Button)FindControl("Submit");
				SaveChanges.Enabled=false;
			}
		}

		protected override void CreateInfo(System.Xml.XmlDocument doc)
		{
			AddItem(doc,"I_Y",get_department_id(get_textbox("Inventory")).ToString());
			AddItem(doc,"S_P",get_department_id(get_textbox("Supplier")).ToString());
		}

		public void OnSubmit(object s,EventArgs e)
		{
			int I_Y=get_department_id(get_textbox("Inventory"));
			int S_P=get_department_id(get_textbox("Supplier"));

			if (I_Y==0 || S_P==0)
				set_label("Msg","Wrong department.");
			else
				on_modify_system(BUY_OPTS,CreateInfo());
		}
	}
}
