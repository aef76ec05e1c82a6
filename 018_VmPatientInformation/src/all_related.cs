/*
 * Lists the records related to one patient. The NM query value is a patient code and TB names the
 * table to read. BindData looks up that patient's given names and surname, shows them, and passes
 * the table's list to the base binding. GetWhere builds the filter that keeps rows whose
 * Information XML holds that patient code, and narrows it by a keyword clause when there is one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for all_related.
	/// </summary>
	public class all_related : IXRANEX.all_related_common0
	{
		protected override void init_page()
		{
			set_label("BusinessName", get_information(PIC_INFO, "B_N"));
			init_page_0();
		}
		
		protected override void BindData()
		{
			string id = Request.QueryString["NM"];
			string tabl = Request.QueryString["TB"];
			string name;
			name = get_information("G_N", tabl, PIC_DATA, "P_I_C", id) + " " +
				get_information("S_N", tabl, PIC_DATA, "P_I_C", id);
			set_label("MessageName", name);
			
			string[] sn;
			sn = get_list(tabl, PIC_WHOL);
			BindData_0(sn);
		}


		protected override string GetWhere()
		{
			string id = Request.QueryString["NM"];
			// Doubling single quotes stops the NM value from closing the SQL string literal. A
			// missing NM stays null and concatenates as empty text.
			if (id!=null) id = id.Replace("'", "''");
			string where = "WHERE (PID=100800";
			where = where + " OR PID=500)";
			where = where + " AND Information LIKE '%<P_I_C>" + id + "</P_I_C>%'" ;
			where = HttpUtility.HtmlEncode(where);

			string extr2;
			extr2 = keyword_sql(get_textbox("Keyword"));
			// When keyword_sql returns an empty string, only the patient filter is used.
			if (extr2!="") return (where + " AND" + extr2);

			return where;
		}

	}
}
