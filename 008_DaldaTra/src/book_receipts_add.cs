/*
 * Sets up the blank form for a new receipt. The date dropdowns start at today, the category and
 * tax lists are filled, both amounts start at 0.00, and Add is switched off when may_post fails.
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
	/// Summary description for book_receipts_add.
	/// </summary>
	public class book_receipts_add : DaldaTra.receipts_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_current_date("DA3","DA2","DA1");
			disable_button("Modify");
			if(!may_post()) disable_button("Add");

			set_info_to_list(BSF_RCLS, "ReceiptCategoryList");
			set_info_to_list(BSF_TXRL, "TaxCategoryList");
			set_info_to_list(BSF_TXRT, "TaxRateList", "tax");
			set_textbox("ReceiptAmount", "0.00");
			set_textbox("TaxAmount", "0.00");

			// Adj=1 puts 1 in the hidden adj field, which makes receipts_common1.OnAdd save under
			// BSF_Sales_Adjustment instead of BSF_RECV.
			if(Request.QueryString["Adj"]=="1"){
				set_label("TAdj", "Sales Adjustment");
				set_hidden_value("adj", "1");
			}
		}
	}
}
