/*
 * Prepares the blank add form. Modify is always disabled, Add is disabled unless may_post allows
 * it, and the five numeric fields start at 0.
 */
using System.Data.SqlClient;
using IXRANEX;
using System.Web.UI.WebControls;

namespace VmParametersLibrary
{
	///  <summary>
	///  driving_test_add
	///  </summary>
	public class driving_test_add : driving_test_common1
	{
		#region Event Methods
		protected override void init_page()
		{
			init_title();
			disable_button("Modify");
			if(!may_post())disable_button("Add");
			set_textbox("Chicane","0");
			set_textbox("Straight","0");
			set_textbox("TotalTime","0");
			set_textbox("Truck","0");
			set_textbox("Seed","0");
		}
		#endregion
	}
}
