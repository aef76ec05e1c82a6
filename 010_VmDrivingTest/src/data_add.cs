/*
 * Prepares the add form: the date lists are set to today, the simulator list is filled from system
 * info SYS_INFO+1, Modify is disabled, Add is disabled unless may_post allows it, and the numeric
 * parameter boxes start at "0".
 */
using System.Data.SqlClient;

using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest	{
	public class data_add : data_common1 {
		protected override void init_page(){

			init_title();
			set_date_dropdownlist("DA3", "DA2", "DA1", 15);
			set_current_date("DA3", "DA2", "DA1");
			set_info_to_list_no_sel(SYS_INFO+1, "simulator");
			disable_button("Modify");
			if(!may_post())
				disable_button("Add");
			set_textbox("Chicane", "0");
			set_textbox("Straight", "0");
			set_textbox("TotalTime", "0");
			set_textbox("Truck", "0");
			set_textbox("Seed", "0");
		}
	}
}
