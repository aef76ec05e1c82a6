/*
 * Add page: sets the title, fills the group list, disables Modify, and disables Add unless posting
 * is allowed.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace VmCustomer
{
	public class data_add : data_common1
	{
		protected override void init_page()
		{
			init_title();
			set_info_to_list(CTM_GPLS,"GroupList");
			disable_button("Modify");
			if(!may_post())disable_button("Add");
		}
	}
}
