/*
 * Loads a stored payment into the editable form. The date dropdowns and pick lists are built
 * first. The row is read only when the PW query value matches its PWEdit. Its D_T text is then
 * split back into the DA3, DA2 and DA1 dropdowns, and SetPage fills the rest.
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
	/// Summary description for book_payments_modify.
	/// </summary>
	public class book_payments_modify : DaldaTra.payments_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);

			set_info_to_list(BSF_PYLS, "PaymentCategoryList");
			set_info_to_list(BSF_PMLS, "PaymentMethodList");
			set_info_to_list(BSF_TXPL, "TaxCategoryList");
			set_info_to_list(BSF_TXRT, "TaxRateList", "tax");

			DataRow row=this.row;
			if (row!=null) {
				// A wrong PW returns here, which leaves the lists filled but no row loaded and
				// infoid unset.
				if(!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
				modify_title_directorytree=row;
				XmlDocument infoDoc=get_xml_information(row);
				set_date("DA3","DA2","DA1", GetItem(infoDoc, "D_T"));
				SetPage(infoDoc);
				// infoid is assigned only after the password check has passed.
				infoid= row;
				if((int)row["PID"]==BSF_Purchases_Adjustment) set_label("TAdj", "Purchase Adjustment");
			}
		}
	}
}
