/*
 * View page. A TB parameter sends the request to limited1 with TB and ID. Otherwise the current
 * row is shown, but only if PW matches PWView.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;


namespace VmCustomer
{
	public class data_main :data_common1
	{
		protected override void init_page()
		{
			String tb = Request.QueryString["TB"];
			String id = Request.QueryString["ID"];
		
			if(tb!=null)
			{
				Response.Redirect("limited1.aspx?TB="+tb+"&ID="+id);
				return;
			}
		
			DataRow r=row;
			if(r!=null)
			{		
				// On a mismatch the form is left empty.
				if(!match_pw(Request.QueryString["PW"],r["PWView"]))return;

				main_title_directorytree=r;			
				
				XmlDocument doc=get_xml_information(r);
				SetPage(doc);
			}
		}
	}
}
