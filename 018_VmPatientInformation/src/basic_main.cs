/*
 * Shows one patient record read-only. If a TB query value is present, the request is sent to the
 * limited1 page with the same TB and ID. Otherwise the view password must match the row's PWView
 * column. The form is then filled from the row's XML, with the record date, birth date and sex
 * shown as plain text. OnAllRelated opens the related-records list for the patient code on
 * display.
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
	/// Summary description for basic_main.
	/// </summary>
	public class basic_main : basic_common1
	{
		protected override void init_page()
		{
			string tabl;
			tabl = Request.QueryString["TB"];
			string id;
			id = Request.QueryString["ID"];
			if (tabl!=null)
			{
				Response.Redirect("limited1.aspx?TB=" + tabl + "&ID=" + id);
				return;
			}

			DataRow dr;
			dr = row;
			if (dr!=null)
			{
				// A password mismatch returns with the form left empty.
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
		
		protected void OnAllRelated(Object s, System.EventArgs e)
		{
			Response.Redirect("all_related.aspx?NM=" + get_textbox("PatientID"));
		}
		
	}
}
