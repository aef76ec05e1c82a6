/*
 * Edit form for an existing patient. It has the same date pickers and group list as the add page,
 * then loads the current row if the edit password matches PWEdit. The row's ID goes into the
 * infoid hidden field. The dates go back into the drop-downs and the sex into the radio buttons.
 */
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for basic_modify.
	/// </summary>
	public class basic_modify : basic_common1
	{
		protected override void init_page()
		{
			init_title();

			set_date_dropdownlist("DA3", "DA2", "DA1", 15);
			
			set_date_dropdownlist("DB3", "DB2", "DB1", 80);

			set_info_to_list(PIC_GPLS, "GroupList");
			
			DataRow dr;
			dr = row;
			if (dr!=null)
			{
				if (match_pw(Request.QueryString["PW"], dr["PWEdit"])==false) return;
				
				// The ID column is cast to int, so a row whose ID is not an int fails here.
				set_hidden_value("infoid", ((int) dr["ID"]).ToString());
				modify_title_directorytree = dr;
				
				XmlDocument doc;
				doc = get_xml_information(dr);
				SetPage(doc);
				
				set_date("DA3", "DA2", "DA1", GetItem(doc, "D_T"));
				set_date("DB3", "DB2", "DB1", GetItem(doc, "D_B"));
				
				RadioButton rb = (RadioButton) FindControl("sex1");
				RadioButton rb2 = (RadioButton) FindControl("sex2");
				
				string s;
				s = GetItem(doc, "S_X");
				// Any stored sex other than exactly "Male", an empty one included, selects the
				// second button.
				if (s=="Male")
					rb.Checked = true;
				else
					rb2.Checked = true;
			}
			return;
		}

	}
}
