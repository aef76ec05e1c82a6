/*
 * A restricted view of one record from the table named by the TB query value. The user needs the
 * "Limited1" permission on that table, and the table name is shown in Dept. The row is fetched by
 * ID, the PWView password is checked, and the form is filled just as basic_main fills it.
 * OnAllRelated opens the Data_Basic related-records page and passes TB along, so that list also
 * reads from this table.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for limited1.
	/// </summary>
	public class limited1 : basic_common1
	{
		protected override void init_page()
		{
			string tabl = Request.QueryString["TB"];
			string id = Request.QueryString["ID"];

			// Without TB, the page shows nothing.
			if (tabl!=null)
			{
				if (permission(tabl, "Limited1")==false)
				{
					set_label("Dept", "No 'Limited 1' permission to access.");
					return;
				}
				set_label("Dept", tabl);

				DataRow dr;
				dr = get_row(tabl, id);
				
				if (dr!=null)
				{
					if (match_pw(Request.QueryString["PW"], dr["PWView"])==false)
						return;

					main_title_directorytree = dr;

					XmlDocument doc;
					doc = get_xml_information(dr);

					SetPage(doc);
					
					set_textbox("RD", GetItem(doc, "D_T"));
					set_textbox("DT", GetItem(doc, "D_B"));
					set_textbox("Sex", GetItem(doc, "S_X"));
					
					return;
				}
			}
		}
		
		protected void OnAllRelated(Object s, System.EventArgs e)
		{
			string tabl;
			tabl = Request.QueryString["TB"];

			Response.Redirect("../Data_Basic/all_related.aspx?TB=" + tabl + "&NM=" + get_textbox("PatientID"));
		}
		
	}
}
