/*
 * Loads a saved depreciation entry for editing. It runs only when PW matches PWEdit. SetPage then
 * restores the inputs and recalculates the schedule.
 */
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for depreciation_modify.
	/// </summary>
	public class depreciation_modify : DaldaTra.depreciation_common1 {

		protected override void init_page() {
			init_title();

			DataRow row=this.row;
			if (row!=null) {
				if(!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
				modify_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				SetPage(infoDoc);
				// Set only after the password check has passed.
				infoid= row;
			}
		}
    }
}
