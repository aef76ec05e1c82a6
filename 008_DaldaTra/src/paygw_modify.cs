/*
 * Loads a BSF_PAYGW record for editing. The date dropdowns are built first, then, if PW matches
 * PWEdit, the stored date is split into them and SetPage fills the rest.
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
	/// Summary description for paygw_modify.
	/// </summary>
	public class paygw_modify : DaldaTra.paygw_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);

			DataRow row=this.row;
			if (row!=null) {
				if(!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
				modify_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				set_date("DA3","DA2","DA1", GetItem(infoDoc, "D_T"));
				SetPage(infoDoc);
				// infoid is set only once the edit check has passed.
				infoid= row;
			}
		}
    }
}
