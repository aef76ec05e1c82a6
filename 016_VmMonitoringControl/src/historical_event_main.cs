/*
 * Shows the recorded values of a historical event item as a table. BindData checks the view
 * password and parses the item's I_O text into ID and description pairs. GetDataTable then queries
 * the item's D_B table once per ID over the window between the hidden dt1 and dt2 values.
 * JoinTable merges those results into one table, and BindData builds grid columns from that table,
 * formatting the first column with T_F. On first load, init_page sets the window to today before
 * binding.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{
public class historical_event_main : common0
{
	protected override void init_page()
	{
		set_date_dropdownlist("DA3", "DA2", "DA1", 15);
		set_date_dropdownlist("DB3", "DB2", "DB1", 15);
		set_date_dropdownlist("DC3", "DC2", "DC1", 15);
		set_date("DB3", "DB2", "DB1", DateTime.Now);

		// dt1 is midnight today and dt2 is midnight tomorrow; the query uses >= dt1 and < dt2, so
		// the window covers exactly today.
		set_hidden_value("dt1", DateTime.Today.AddDays(0).ToString());
		set_hidden_value("dt2", DateTime.Today.AddDays(1).ToString());
		BindData();
	}
	protected override DateTime get_first_date()
	{
		return DateTime.Today.AddYears(-10);
	}
	protected override void BindData()
	{
		DataRow row = this.row;
		if (row == null)
			return;
		// If the PW query value does not match PWView, the method returns and the grid stays
		// unbound.
		if (!match_pw(Request.QueryString["PW"], row["PWView"]))
			return;

		XmlDocument doc = get_xml_information(row);
		string param = GetItem(doc, "I_O");
		string[] lines;
		char[] split1 = "\n".ToCharArray();
		// A blank I_O gives zero lines, so the grid still gets a table with the three columns but
		// no rows.
		lines = param.Trim().Length == 0 ? new string[0] : re_make_lines(param.Split(split1));
		string[] IDs = new string[lines.Length];
		string[] Items = new string[lines.Length];
		char[] split2 = ";".ToCharArray();
		for (int i = 0; i < lines.Length; i++)
		{
			// Each line must have the form "id;description"; for example, "12;Door open" gives ID
			// "12" and item "Door open". A line with no semicolon makes data[1] throw.
			string [] data = lines[i].Split(split2);
			IDs[i] = data[0];
			Items[i] = data[1];
		}

		DataGrid grid = (DataGrid)FindControl("grid");
		string title = (string)row["Title"];
		set_label("TL", title);
		DataTable dt = GetDataTable(grid, title, GetItem(doc, "D_B"), IDs, Items);
		// Paging is turned on only when there are more rows than fit on one grid page.
		grid.AllowPaging = dt.Rows.Count>grid.PageSize;
		grid.DataSource = dt;
		// Columns are rebuilt on every bind. Column 0 is always "Date Time" because JoinTable adds
		// it first, so the T_F format applies to the timestamp.
		grid.Columns.Clear();
		int n = dt.Columns.Count;
		for(int i=0; i<n; i++)
		{
			BoundColumn column = new BoundColumn();
			column.HeaderText = dt.Columns[i].ColumnName;
			column.DataField = dt.Columns[i].ColumnName;
			if (i == 0)
				column.DataFormatString = GetItem(doc, "T_F");
			grid.Columns.AddAt(i, column);
		}
		grid.AutoGenerateColumns = false;

		grid.DataBind();
		DateTime dt1 = DateTime.Parse(get_hidden_value("dt1"));
		DateTime dt2 = DateTime.Parse(get_hidden_value("dt2"));
		set_label("StartDate", dt1.ToString("d"));
		// dt2 is the exclusive end, so the end label shows the day before it: for the default
		// one-day window, both labels show today.
		set_label("EndDate", dt2.AddDays(-1).ToString("d"));
		set_label("BusinessName", get_information(SYS_INFO, "B_N"));
	}

	/// <summary>
	/// Appends the rows of each source table in array order without sorting again. Rows therefore
	/// stay grouped by ID, each group in time order, and every row in group i is labelled items[i],
	/// so dt and items must line up by index.
	/// </summary>
	private DataTable JoinTable(DataTable[] dt, string[] items)
	{
		DataTable TempDT = new DataTable();
		TempDT.Columns.Add("Date Time", Type.GetType("System.DateTime"));
		TempDT.Columns.Add("Data", Type.GetType("System.Double"));
		TempDT.Columns.Add("Description", Type.GetType("System.String"));
		for (int i = 0; i < dt.Length; i++)
		{
			for (int j = 0; j < dt[i].Rows.Count; j++)
			{
				DataRow NewRow;
				NewRow = TempDT.NewRow();
				NewRow["Date Time"] = dt[i].Rows[j]["Date_Time"];
				NewRow["Data"] = dt[i].Rows[j]["Data"];
				NewRow["Description"] = items[i];
				TempDT.Rows.Add(NewRow);
			}
		}
		return TempDT;
	}
	public DataTable GetDataTable(DataGrid grid, string g, string DB, string[] IDs, string[] Items)
	{
		DateTime dt1 = DateTime.Parse(get_hidden_value("dt1"));
		DateTime dt2 = DateTime.Parse(get_hidden_value("dt2"));
		int n = Items.Length;
		if (n !=  0)
		{
			DataTable[] dts = new DataTable[n];
			for(int j=0; j<n; j++)
			{
				string sql = "select Date_Time, Data from " + DB;
				sql += " Where ID=@id";
				sql += " AND Date_Time>=@t1 AND Date_Time<@t2";
				sql += " ORDER BY Date_Time";
				// OleDb binds parameters by position, not by name, so the Add calls below must
				// keep the order of the placeholders @id, @t1, @t2.
				OleDbCommand cmd = new OleDbCommand(sql, GetCnn());
				int id;
				// An ID that doesn't parse leaves id at 0, and that row set is queried with ID 0.
				int.TryParse(IDs[j], out id);
				cmd.Parameters.Add("@id",OleDbType.Integer).Value = id;
				cmd.Parameters.Add("@t1",OleDbType.Date).Value = dt1;
				cmd.Parameters.Add("@t2",OleDbType.Date).Value = dt2;
				dts[j] = GetTable(cmd);
			}

			return JoinTable(dts, Items);
		}
		else
			return JoinTable(new DataTable[0], Items);
	}
}
}
