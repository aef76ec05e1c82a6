/*
 * Shows, in a grid, the records under the TXI_EXPS parent whose stored XML amount is over 300,
 * filtered by a keyword taken from the query string. Page start puts the keyword into the Keyword
 * box and then calls BindData. BindData queries with GetWhere, bind_data filters and reshapes the
 * rows, and the result is bound to the grid.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using IXRANEX;
namespace VmTaxableIncome
{
	public class capital_purchase_lookup : common0
	{
		protected override void init_page()
		{
			set_textbox("Keyword",Request.QueryString["keyword"]);
			BindData();
		}

		DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID",Type.GetType("System.Int32"));
			dt.Columns.Add("PDate",Type.GetType("System.DateTime"));
			dt.Columns.Add("ItemTitle",Type.GetType("System.String"));
			return(dt);
		}
		

		protected override void BindData()
		{
			DataTable dt = get_table("select * from "+TableName()+" "+GetWhere());
			if(null == dt) return;
			
			DataTable dt1 = bind_data(dt);
			if(null == dt1) return;
			
			DataGrid grid = (DataGrid)this.FindControl("grid");
			// Paging is turned on only when the rows exceed one page; with PageSize 10, ten rows
			// show unpaged and eleven rows are paged.
			grid.AllowPaging = (dt1.Rows.Count <= grid.PageSize ? false : true);
			grid.DataSource = dt1;
			grid.DataBind();		
		}

		private DataTable bind_data(DataTable dt)
		{
			DataTable data_tb = TableFrame();
			for(int i=0; i<dt.Rows.Count; i++)
			{
				XmlDocument xml = get_xml_information(dt.Rows[i]);
				// Double.Parse throws if the E_A item text is not a number, and an amount of
				// exactly 300 is left out.
				double amount = Double.Parse(GetItem(xml,"E_A"));
				if(amount > 300)
				{
					DataRow row = data_tb.NewRow();
					row["ID"] = dt.Rows[i]["ID"];
					row["PDate"] = GetItem(xml,"D_T");
					row["ItemTitle"]=dt.Rows[i]["Title"];
					data_tb.Rows.Add(row);
				}
			}
			return(data_tb);
		}


		protected override string GetWhere()
		{
			string e = "where (PID="+TXI_EXPS+")";
			// The E_C Deprecation tag is always appended to the Keyword text before keyword_sql
			// builds the condition; if keyword_sql returns an empty string, only the PID condition
			// is used.
			string s = keyword_sql(get_textbox("Keyword")+" <E_C>Deprecation</E_C>");
			if(s == "") return(e);
			else return(e+" AND"+s);
		}


	}
}
