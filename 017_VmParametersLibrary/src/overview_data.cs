/*
 * Lists the driving-test records under DRP_DATA, sorted by title at first. bind_data turns each
 * row's stored XML into grid columns, skips rows that fail, and shows how many were kept in the
 * Total label. GetWhere adds the keyword filter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using IXRANEX;
using System.Web.UI.WebControls;
using System.Web;

namespace VmParametersLibrary
{
	///  <summary>
	///  overview_data
	///  </summary>
	public class overview_data : VmParametersLibrary.overview_common1
	{
		#region Event Methods
		protected override void init_page()
		{
			set_label("BusinessName",get_information(PSL_INFO, "B_N"));
			set_hidden_value("sort","Title");
			BindData();
		}
		#endregion

		#region Core Methods
		/// <summary>
		/// These column names are the ones the grid binds to; each XML item is kept as a string.
		/// </summary>
		private DataTable TableFrame()
		{
			DataTable dt = new DataTable();

			dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("Title",System.Type.GetType("System.String")));

			dt.Columns.Add(new DataColumn("Chicane",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Straight",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("TotalTime",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Seed",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Truck",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Drive",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("AdditionalInformation",System.Type.GetType("System.String")));

			return dt;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			//Total number
			int count=0;

			//Prepare new table
			DataTable odt = TableFrame();

			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Any exception in a row drops that row without error and leaves count unchanged,
				// so Total can be smaller than the rows read: 5 rows with one bad row gives 4.
				try
				{
					XmlDocument doc = get_xml_information(dt.Rows[i]);
					DataRow thisROW = odt.NewRow();
					thisROW["ID"] = dt.Rows[i]["ID"];
					thisROW["Title"] = dt.Rows[i]["Title"];
					thisROW["Chicane"]=GetItem(doc,"C_E");
					thisROW["Straight"]=GetItem(doc,"S_T");
					thisROW["TotalTime"]=GetItem(doc,"T_T");
					thisROW["Truck"]=GetItem(doc,"T_K");
					thisROW["Seed"]=GetItem(doc,"S_D");
					// Drive holds the stored D_E value, which is Left or Right for records saved
					// by CreateInfo.
					thisROW["Drive"]=GetItem(doc,"D_E");
					thisROW["AdditionalInformation"]=GetItem(doc,"O_I");
					count++;
					odt.Rows.Add(thisROW);
				}
				catch(Exception){}
			}
			set_label("Total",count.ToString());
			return odt;
		}
		protected override string GetWhere()
		{
			string where = "where (PID=" + DRP_DATA.ToString() + ")";

			string criteria = keyword_sql(get_textbox("Keyword"));
			// An empty criteria string means no keyword, leaving only the parent filter.
			if (criteria != "")	return  where + " AND" + criteria;
			else return where;
		}
		#endregion

	}
}
