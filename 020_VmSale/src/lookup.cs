/*
 * Two lookup pages list records from the configured tables for selection. Each init_page copies
 * the keyword query parameter into the Keyword textbox and calls BindData. BindData selects rows
 * matching the PID filter plus any keyword clause from GetWhere, reduces each row's Information
 * XML to a few display columns, and binds them to the grid. lookup1 lists barcodes and item names
 * from the inventory table; lookup2 lists IDs, names and addresses from the customer table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;

namespace VmSale
{
	public class lookup1:common0
	{
		protected override void init_page() 
		{	
			set_textbox("Keyword",Request.QueryString["keyword"]);
			BindData();
		}
		private DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Barcode", Type.GetType("System.String"));
			dt.Columns.Add("Item", Type.GetType("System.String"));
			return dt;
		}
		protected override void BindData()
		{
			string tb=get_tb_name1(SEL_OPTS,"I_Y");
			DataTable dt=get_table("select * from "+tb+" "+GetWhere());
			if (dt!=null)
			{
				DataTable TableTmp = bind_data(dt);
				if (TableTmp!=null)
				{
					DataGrid grid=(DataGrid)FindControl("grid");
					// Sorting uses the expression kept in the sort hidden field; binding the table
					// goes through its DefaultView, so the sort applies.
					TableTmp.DefaultView.Sort=get_hidden_value("sort");
					// Paging is turned on only when there are more rows than one page holds.
					grid.AllowPaging=(TableTmp.Rows.Count>grid.PageSize)?true:false;
					grid.DataSource=TableTmp;
					grid.DataBind();
				}
			}
		}
		private DataTable bind_data(DataTable dt)
		{
			DataTable TableTmp = TableFrame();
			for(int i=0; i < dt.Rows.Count; i++) 
			{
				XmlDocument infoDoc = get_xml_information(dt.Rows[i]);
				DataRow row=TableTmp.NewRow();
				row["Barcode"]=GetItem(infoDoc,"B_C");
				row["Item"]=GetItem(infoDoc,"I_M");
				TableTmp.Rows.Add(row);
			}
			return TableTmp;
		}
		protected override string GetWhere()
		{
			string str="where (PID="+IVT_DATA+")";
			string tmp=keyword_sql(get_textbox("Keyword"));
			// An empty keyword clause leaves only the PID filter; otherwise the clause follows "
			// AND" with no added space, so it must begin with one.
			if (tmp!="") return str+" AND"+tmp; else return str;
		}
	}

	public class lookup2:common0
	{
		protected override void init_page() 
		{	
			set_textbox("Keyword",Request.QueryString["keyword"]);
			BindData();
		}
		private DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", Type.GetType("System.Int32"));
			dt.Columns.Add("Name", Type.GetType("System.String"));
			dt.Columns.Add("Address", Type.GetType("System.String"));
			return dt;
		}
		protected override void BindData()
		{
			string tb=get_tb_name1(SEL_OPTS,"C_M");
			DataTable dt=get_table("select * from "+tb+" "+GetWhere());
			if (dt!=null)
			{
				DataTable TableTmp = bind_data(dt);
				if (TableTmp!=null)
				{
					DataGrid grid=(DataGrid)FindControl("grid");
					grid.AllowPaging=(TableTmp.Rows.Count>grid.PageSize)?true:false;
					grid.DataSource=TableTmp;
					grid.DataBind();
				}
			}
		}
		private DataTable bind_data(DataTable dt)
		{
			DataTable TableTmp = TableFrame();
			for(int i=0; i < dt.Rows.Count; i++) 
			{
				XmlDocument infoDoc = get_xml_information(dt.Rows[i]);
				DataRow row=TableTmp.NewRow();
				// Only lookup2 carries the record ID through from the source row.
				row["ID"]=dt.Rows[i]["ID"];
				row["Name"]=GetItem(infoDoc,"N_M");
				row["Address"]=GetItem(infoDoc,"A_D");
				TableTmp.Rows.Add(row);
			}
			return TableTmp;
		}
		protected override string GetWhere()
		{
			string str="where (PID="+CTM_DATA+")";
			string tmp=keyword_sql(get_textbox("Keyword"));
			if (tmp!="") return str+" AND"+tmp; else return str;
		}
	}
}
