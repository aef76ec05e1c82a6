/*
 * Loads one record into the edit form when the PW query value matches its PWEdit column, with Add
 * disabled unless may_post allows it.
 */
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using IXRANEX;
using System.Web.UI.WebControls;

namespace VmParametersLibrary
{
	///  <summary>
	///  driving_test_modify
	///  </summary>
	public class driving_test_modify : driving_test_common1
	{
		#region Event Methods
		protected override void init_page()
		{
			init_title();
			if(!may_post())disable_button("Add");

			//row of directorytree
			DataRow dr = row;
			if (dr != null)
			{
				if(!match_pw(Request.QueryString["PW"],dr["PWEdit"]))return;
				modify_title_directorytree = dr;

				//get xml info
				XmlDocument doc = get_xml_information(dr);
				RadioButtonList D_E = (RadioButtonList)FindControl("Drive");
				// Right is the default, matching the rule CreateInfo uses, so only a stored Left
				// selects Left.
				D_E.SelectedValue = "Right";
				if(GetItem(doc,"D_E") == "Left")D_E.SelectedValue = "Left";
				SetPage(doc);

				infoid = dr;
			}
		}
		#endregion
	}
}
