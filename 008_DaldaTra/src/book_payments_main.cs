/*
 * Shows a stored payment read-only. The row is shown only when the PW query value matches its
 * PWView. Its XML information then fills the DT text box and, through SetPage, the other fields.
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
	/// Summary description for book_payments_main.
	/// </summary>
	public class book_payments_main : DaldaTra.payments_common1 {

		protected override void init_page() {
			DataRow row=this.row;
			if (row!=null) {
				if(!match_pw(Request.QueryString["PW"], row["PWView"])) return;
				main_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				set_textbox("DT", GetItem(infoDoc, "D_T"));
				SetPage(infoDoc);
				// Rows saved under the purchase adjustment PID get the adjustment heading.
				if((int)row["PID"]==BSF_Purchases_Adjustment) set_label("TAdj", "Purchase Adjustment");
			}
		}
    }
}
