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
			if (id!=null) id = id.Replace("'", "''");
			string patid = "WHERE (PID=100800";
			patid = patid + " OR PID=500)";
			patid = patid + " AND Information LIKE '%<P_I_C>" + id + "</P_I_C>%'" ;
			patid = HttpUtility.HtmlEncode(patid);

			string extr2;
			extr2 = keyword_sql(get_textbox("Keyword"));
			if (extr2!="") return (patid + " AND" + extr2);

			return patid;
		}

	}
}
