/*
 * Shows one stored record read-only when the PW query value matches its PWView column, and links
 * to its related records.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using IXRANEX;
using System.Web.UI.WebControls;

namespace VmParametersLibrary
{
	///  <summary>
	///  driving_test_main
	///  </summary>
	public class driving_test_main : driving_test_common1
	{
		#region Event Methods
		protected override void init_page()
		{
			//row of directorytree
			DataRow dr = row;
			if (dr != null)
			{
				// On a mismatch the form stays empty.
				if(!match_pw(Request.QueryString["PW"],dr["PWView"]))return;
				main_title_directorytree = dr;

				//get xml info
				XmlDocument doc = get_xml_information(dr);
				set_textbox("Drive",GetItem(doc,"D_E"));
				SetPage(doc);

				infoid = dr;
			}
		}
		#endregion

		protected void OnAllRelated(Object s, EventArgs e)
		{
			string id = get_hidden_value("infoid");
			string[] sa ={"all_related.aspx?NM=",id};
			// The record id becomes NM, the value all_related filters on.
			Response.Redirect(string.Concat(sa));
		}
	}
}
