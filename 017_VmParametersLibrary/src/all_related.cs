/*
 * Lists records related to one record, whose id arrives as the NM query value. The title comes
 * from the TB table. GetWhere keeps rows under DRT_DATA whose Information text holds that id
 * between D_R_P tags, then narrows them by the keyword box.
 */
using System;
using System.Web.UI.WebControls;
using IXRANEX;
using System.Web;

namespace VmParametersLibrary
{
	///  <summary>
	///  all_related
	///  </summary>
	public class all_related :  IXRANEX.all_related_common0
	{
		#region Event Methods
		protected override void init_page()
		{
			set_label("BusinessName",get_information(PSL_INFO, "B_N"));

			init_page_0();
		}
		protected override void BindData()
		{
			//Message on label
			string pid = Request.QueryString["NM"];
			string table=Request.QueryString["TB"];
			string msg=get_title(table, pid);
			set_label("MessageName",msg);

			string[] ar = get_list(table,DRP_WHOL);

			BindData_0(ar);
		}
		#endregion

		#region Core Methods
		protected override string GetWhere()
		{
			string pid = Request.QueryString["NM"];
			// Doubling quotes keeps the id inside the SQL literal, so O'B becomes O''B. A missing
			// NM stays null and concatenates as empty.
			if (pid != null) pid = pid.Replace("'", "''");

			//Setup criteria
			string where = "where PID=" + DRT_DATA.ToString();
			where += " AND Information LIKE '%<D_R_P>" + pid + "</D_R_P>%'";

			//for security reason
			where = HttpUtility.HtmlEncode(where);

			string criteria = keyword_sql(get_textbox("Keyword"));
			if (criteria != "")	return  where + " AND" + criteria;
			else return where;
		}
		#endregion
	}
}
