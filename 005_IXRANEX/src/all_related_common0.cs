/*
 * Gathers rows from several tables into one grid with ID, PID, Department and Title columns.
 * Subclasses supply init_page, GetWhere and BindData, and a BindData override can call BindData_0
 * with the table keys. init_page_0 sets the default sort. The sort string lives in hidden field
 * sort between postbacks. Each go, sort or page event rebinds the grid.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace IXRANEX
{
	public class all_related_common0 : base0
	{
		protected virtual void init_page()
		{}
		protected virtual string GetWhere()
		{
			return "";
		}
		protected virtual void BindData()
		{}
		private void Page_Load()
		{

			if (!IsPostBack)
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}
		protected void init_page_0()
		{
			set_hidden_value("sort", "Department");
			this.BindData();
		}

		protected void OnGo(object s, EventArgs e)
		{
			set_grid_page("grid", 0);
			this.BindData();
		}
		protected void OnRefresh(object s, EventArgs e)
		{
			BindData();
		}
		public void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "View":
					// Cells are read by position: cell 2 goes through get_tb_name, cell 1 is
					// parsed with int.Parse (which throws on non-numeric text), and cell 0 is
					// passed as text.
					open_information_with_tb_pid_id(get_tb_name(e.Item.Cells[2].Text), int.Parse(e.Item.Cells[1].Text), e.Item.Cells[0].Text);
					break;
			}
		}
		protected void OnSort(object sender, DataGridSortCommandEventArgs e)
		{
			string sort = get_hidden_value("sort");
			string[] tmp;
			int st;
			// Toggle rule: a one-word stored sort equal to the clicked column becomes DESC,
			// otherwise the column sorts ascending. For example, stored 'Title' plus a Title click
			// gives 'Title DESC'; clicking again splits into two parts and gives 'Title'. An
			// unknown expression falls back to Department.
			tmp = sort.Split(new char[] { ' ' });
			st = tmp.Length;
			string desc = "Department";
			switch (e.SortExpression)
			{
				case "Department":
					if (st == 1 && tmp[0] == "Department")
						desc = "Department DESC";
					else
						desc = "Department";
					break;
				case "Title":
					if (st == 1 && tmp[0] == "Title")
						desc = "Title DESC";
					else
						desc = "Title";
					break;
			}
			set_hidden_value("sort", desc);
			BindData();
		}
		protected void ChangePage(object sender, DataGridPageChangedEventArgs e)
		{
			DataGrid grid = (DataGrid)FindControl("grid");
			grid.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}
		protected DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", Type.GetType("System.Int32"));
			dt.Columns.Add("PID", Type.GetType("System.Int32"));
			dt.Columns.Add("Department", Type.GetType("System.String"));
			dt.Columns.Add("Title", Type.GetType("System.String"));
			return dt;
		}
		protected void BindData_0(string[] tbs)
		{
			int sum = 0;
			DataTable dt = TableFrame();
            for (int i = 0; i < tbs.Length; i++)
            {
                string tmp = get_tb_name(tbs[i]);
                // The same GetWhere clause is appended to each table's query, and a null table is
                // skipped.
                DataTable xdt = get_table("select * from [" + tmp + "] " + GetWhere());
                if (xdt != null)
                {
                    for (int j = 0; j < xdt.Rows.Count; j++)
                    {
                        DataRow dw = dt.NewRow();
                        dw["ID"] = xdt.Rows[j]["ID"];
                        dw["PID"] = xdt.Rows[j]["PID"];
                        // Department holds the key from tbs, not the mapped table name, so
                        // OnCommand can map it again through get_tb_name.
                        dw["Department"] = tbs[i];
                        dw["Title"] = xdt.Rows[j]["Title"];
                        sum++;
                        dt.Rows.Add(dw);
                    }
                }
            }
			DataGrid grid = (DataGrid)FindControl("grid");
			dt.DefaultView.Sort = get_hidden_value("sort");
			// Paging is turned on only when the rows exceed one page. Here sum equals
			// dt.Rows.Count.
			grid.AllowPaging = dt.Rows.Count > grid.PageSize;
			grid.DataSource = dt;
			grid.DataBind();
			set_label("Total", sum.ToString());
		}
	}
}
