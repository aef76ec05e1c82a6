/*
 * Prepares the add form for a historical trend item: it sets the title, disables Modify, and also
 * disables Add when may_post refuses.
 */
using System.Data.OleDb;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{
public class historical_trend_add : historical_trend_common1
{
	protected override void init_page()
	{
		init_title();
		disable_button("Modify");
		if (!may_post())
			disable_button("Add");
	}
}
}
