/*
 * Shows a record from the table named by TB, but only when permission "Limited1" holds. The Dept
 * label shows the table name or the denial text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace VmCustomer
{
	public class limited1 : data_common1
	{
			protected override void init_page()
		{
			String tb = Request.QueryString["TB"];
			String id = Request.QueryString["ID"];
		
			// Without TB the page does nothing.
			if(tb!=null)
			{
				if(!permission(tb, "Limited1"))
					set_label("Dept", "No 'Limited 1' permission to access.");
				else
				{
				set_label("Dept",tb);
				
				DataRow r=get_row(tb,id);
				if(r!=null)
				{
					// A PW mismatch leaves the form empty.
					if(!match_pw(Request.QueryString["PW"],r["PWView"]))return;
		
					main_title_directorytree=r;			
				
					XmlDocument doc=get_xml_information(r);
					SetPage(doc);
				}
				return;
			}
			}
		}
	}
}
