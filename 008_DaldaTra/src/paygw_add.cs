using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for paygw_add.
	/// </summary>
	public class paygw_add : DaldaTra.paygw_common1 {

		protected override void init_page() {
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			// Selects today's date by default.
			set_current_date("DA3","DA2","DA1");
			disable_button("Modify");
			// Add is disabled unless may_post allows it.
			if(!may_post()) disable_button("Add");

			set_textbox("PaymentAmount", "0.00");
			set_textbox("TaxAmountW2", "0.00");
			set_textbox("TaxAmountW4", "0.00");
			set_textbox("TaxAmountW3", "0.00");
			// detail_paygw puts Super into a number column, so it must not be left empty.
			set_textbox("Super", "0.00");
		}
	}
}
