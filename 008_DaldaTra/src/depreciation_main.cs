/*
 * Shows a saved depreciation entry. When the PW query value matches PWView, SetPage refills the
 * inputs from the row's XML and rebuilds the schedule text.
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
	/// Summary description for depreciation_main.
	/// </summary>
	public class depreciation_main : DaldaTra.depreciation_common1 {

		protected override void init_page() {
			DataRow row=this.row;
			if (row!=null) {
				if(!match_pw(Request.QueryString["PW"], row["PWView"])) return;
				main_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				SetPage(infoDoc);
			}
		}
	}
}
