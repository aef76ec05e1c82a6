/*
 * Prepares the form for entering a new patient. It sets up both date pickers with the first one on
 * today's date, fills the group list and disables Modify. It then shows the next automatic P_I_C
 * value as PatientID; Add is also disabled when posting is not allowed.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for basic_add.
	/// </summary>
	public class basic_add : basic_common1
	{
		protected override void init_page()
		{
			init_title();
			
			set_date_dropdownlist("DA3", "DA2", "DA1", 15);
			set_current_date("DA3", "DA2", "DA1");

			set_date_dropdownlist("DB3", "DB2", "DB1", 80);
			
			set_info_to_list(PIC_GPLS, "GroupList");

			disable_button("Modify");
			if (may_post()==false) disable_button("Add");

			ulong l;
			l = get_autoid(PIC_DATA, "P_I_C");
			set_textbox("PatientID", l.ToString());
		}
			
	}
}
