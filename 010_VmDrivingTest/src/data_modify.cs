/*
 * Prepares the edit form for an existing record. The date and simulator lists are set up, Add is
 * disabled unless may_post allows it, the row's PWEdit password is checked, and the stored date,
 * drive, simulator and other fields are loaded through SetPage.
 */
using System.Xml;
using System.Data;
using System.Data.SqlClient;

using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest	{
	public class data_modify : data_common1	{
		protected override void init_page(){
			init_title();
			set_date_dropdownlist("DA3", "DA2", "DA1", 15);
			set_info_to_list_no_sel(SYS_INFO+1, "simulator");
			if(!may_post())
				disable_button("Add");
			DataRow dr		=	row ;

			if(dr != null){
				if(!match_pw(Request.QueryString["PW"], dr["PWEdit"]))
					return ;
				modify_title_directorytree = dr;
				XmlDocument doc	=	get_xml_information (dr);
				set_date("DA3", "DA2", "DA1", GetItem(doc, "D_T"));
				RadioButtonList r_b	=	(RadioButtonList)FindControl("Drive");
				// Defaults to "Right"; only a stored "Left" changes it, matching the rule in
				// OnGo2.
				r_b.SelectedValue	=	"Right";
				if(GetItem(doc, "D_E") == "Left")
					r_b.SelectedValue	=	"Left";
				set_dropdownlist("simulator", 	GetItem(doc, "S_L"));

				SetPage(doc);

				infoid		=	dr;
			}
		}
	}
}
