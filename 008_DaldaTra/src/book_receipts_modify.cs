/*
 * Loads a stored receipt into the editable form. The dropdowns and lists are built first. The row
 * is read only when PW matches its PWEdit, and then the stored D_T text goes back into the three
 * date dropdowns.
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
	/// Summary description for book_receipts_modify.
	/// </summary>
	public class book_receipts_modify : DaldaTra.receipts_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);

			set_info_to_list(BSF_RCLS, "ReceiptCategoryList");
			set_info_to_list(BSF_TXRL, "TaxCategoryList");
			set_info_to_list(BSF_TXRT, "TaxRateList", "tax");

			DataRow row=this.row;
			if (row!=null) {
				// A failed match returns here, before infoid is set.
				if(!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
				modify_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				set_date("DA3","DA2","DA1", GetItem(infoDoc, "D_T"));
				SetPage(infoDoc);
				// infoid keeps the row only once the edit password has matched.
				infoid= row;
				if((int)row["PID"]==BSF_Sales_Adjustment) set_label("TAdj", "Sale Adjustment");
			}
		}
	}
}
