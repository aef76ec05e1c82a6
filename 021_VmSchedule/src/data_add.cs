/*
 * Fills the add form from the query string: staff, date, the date id and the slot id are written
 * into the form, and the Add button is disabled when may_post refuses.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmSchedule
{
public class data_add : data_common1 
{
	protected override void init_page()
	{

		init_title();
		
		set_textbox("Staff",Request.QueryString["Staff"]);
		set_textbox("Date",Request.QueryString["Date"]);
		
		// The hidden de_id and tm_id values are what CreateInfo later saves as D_E and T_M.
		string de_id=date_to_id(Request.QueryString["Date"]);
		string tm_id=Request.QueryString["Time"];
		
		set_hidden_value("de_id",de_id);
		set_hidden_value("tm_id",tm_id);
		
		SetTime(tm_id);
		
		if(!may_post())
			disable_button("Add");
	}


}

}
