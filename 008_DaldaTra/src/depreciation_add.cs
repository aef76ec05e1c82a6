/*
 * Sets up a new depreciation entry. Modify and Detail start disabled, Add is disabled when
 * may_post fails, and Amount starts at 0.00.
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
	/// Summary description for depreciation_add.
	/// </summary>
	public class depreciation_add : DaldaTra.depreciation_common1 {

		protected override void init_page() {
			init_title();
			int m_current=7;
			int year=get_current_financial_year(m_current);
			disable_button("Modify");
			if(!may_post()) disable_button("Add");

			disable_button("Detail");

			set_textbox("Amount", "0.00");
		}
	}
}
