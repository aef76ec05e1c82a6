/*
 * Sets up the blank form for a new payment. The date dropdowns start at today, the four pick lists
 * are filled, both amounts start at 0.00 and Private at 0, and Add is switched off when may_post
 * fails.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for book_payments_add.
	/// </summary>
	public class book_payments_add : DaldaTra.payments_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_current_date("DA3","DA2","DA1");
			disable_button("Modify");
			if(!may_post()) disable_button("Add");

			set_info_to_list(BSF_PYLS, "PaymentCategoryList");
			set_info_to_list(BSF_PMLS, "PaymentMethodList");
			set_info_to_list(BSF_TXPL, "TaxCategoryList");
			set_info_to_list(BSF_TXRT, "TaxRateList", "tax");

			set_textbox("PaymentAmount", "0.00");
			set_textbox("TaxAmount", "0.00");
			set_textbox("Private", "0");

			// Adj=1 puts 1 in the hidden adj field, and payments_common1.OnAdd then saves the
			// entry under BSF_Purchases_Adjustment instead of BSF_PAYM.
			if(Request.QueryString["Adj"]=="1"){
				set_label("TAdj", "Purchase Adjustment");
				set_hidden_value("adj", "1");
			}
		}
	}
}
