/*
 * Lists the items of five kinds, each a separate subclass, as grid rows drawn from one shared
 * table. The base BindData selects rows using the subclass's where clause and parses each row's
 * XML information. It copies ID and Title plus the fields the subclass picks into a frame table
 * the subclass defines, then binds that table to the grid. Each subclass supplies the frame
 * columns, the mapping from XML keys to columns, and a PID filter that can be joined with a
 * keyword condition.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{

public class all_common1 : common0
{
	/// <summary>
	/// BindData reads the hidden "sort" value as the view's sort expression, so it has to be set
	/// before BindData runs.
	/// </summary>
	protected override void init_page()
	{
		set_label("BusinessName", get_information(SYS_INFO, "B_N"));
		set_hidden_value("sort", "Title");
		BindData();
	}

	/// <summary>
	/// BindData calls NewRow on the result and writes its ID and Title columns, so any subclass
	/// that reaches BindData must return a table that has at least those two columns.
	/// </summary>
	protected virtual DataTable TableFrame()
	{	return null;	}
	/// <summary>
	/// Called once per source row, before the row is added to the frame, with that row's parsed
	/// XML, so the override only fills the columns it added.
	/// </summary>
	protected virtual void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{	}
	protected override void BindData()
	{
		// The row set depends entirely on the subclass's GetWhere; TableName supplies the table
		// being read.
		DataTable dt = get_table("select * from " + TableName() + " " + GetWhere());
		DataTable TF = TableFrame();

		for (int i=0; i<dt.Rows.Count; i++)
		{
			// Each source row carries its own XML document, and SetRow reads the per-kind fields
			// from it.
			XmlDocument doc = get_xml_information(dt.Rows[i]);
			DataRow dr = TF.NewRow();
			dr["ID"] = dt.Rows[i]["ID"];
			dr["Title"] = dt.Rows[i]["Title"];
			SetRow(dr, doc, dt);
			TF.Rows.Add(dr);
		}
		DataGrid grid = (DataGrid)FindControl("grid");
		// The sort is set on the view rather than on the rows, and a DataTable bound to a DataGrid
		// is shown through its DefaultView, so the grid shows the sorted order.
		TF.DefaultView.Sort = get_hidden_value("sort");
		grid.DataSource = TF;
		// Grid column 1 is hidden for users who may not modify.
		if (!may_modify())
			hide_grid_column(grid, 1);
		grid.DataBind();
	}
}

/// <summary>
/// Lists items whose PID is MAC_DATA, adding their S_P and S_T values as ServerPort and ScanTime.
/// </summary>
public class all_realtime_data : all_common1
{
	protected override DataTable TableFrame()
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("ID", Type.GetType("System.Int32"));
		dt.Columns.Add("Title", Type.GetType("System.String"));
		dt.Columns.Add("ServerPort", Type.GetType("System.String"));
		dt.Columns.Add("ScanTime", Type.GetType("System.String"));
		return dt;
	}
	protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{
		row["ServerPort"] = GetItem(doc, "S_P");
		row["ScanTime"] = GetItem(doc, "S_T");
	}
	protected override string GetWhere()
	{
		// With an empty keyword only the PID filter is used; otherwise the result is "where
		// (PID=...) AND" followed directly by the keyword_sql text.
		string ss = "where (PID=" + MAC_DATA + ")";
		string key = keyword_sql(get_textbox("Keyword"));
		if (key != "")
			ss += " AND" + key;
		return ss;
	}	
}

/// <summary>
/// Lists items whose PID is MAC_TRED, with the realtime columns plus the Y_1, Y_2, Y_F and X_F
/// values.
/// </summary>
public class all_realtime_trend : all_common1
{
	protected override DataTable TableFrame()
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("ID", Type.GetType("System.Int32"));
		dt.Columns.Add("Title", Type.GetType("System.String"));
		dt.Columns.Add("ServerPort", Type.GetType("System.String"));
		dt.Columns.Add("ScanTime", Type.GetType("System.String"));

		dt.Columns.Add("YMax", Type.GetType("System.String"));
		dt.Columns.Add("YMin", Type.GetType("System.String"));
		dt.Columns.Add("YFormat", Type.GetType("System.String"));
		dt.Columns.Add("XFormat", Type.GetType("System.String"));
		return dt;
	}
	protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{
		row["ServerPort"] = GetItem(doc, "S_P");
		row["ScanTime"] = GetItem(doc, "S_T");

		row["YMax"] = GetItem(doc, "Y_1");
		row["YMin"] = GetItem(doc, "Y_2");
		row["YFormat"] = GetItem(doc, "Y_F");
		row["XFormat"] = GetItem(doc, "X_F");
	}
	protected override string GetWhere()
	{
		string ss = "where (PID=" + MAC_TRED + ")";
		string key = keyword_sql(get_textbox("Keyword"));
		if (key != "")
			ss += " AND" + key;
		return ss;
	}	
}
/// <summary>
/// Lists items whose PID is MAC_HDAT, showing each item's T_F value as TimeFormat.
/// </summary>
public class all_historical_data : all_common1
{
	protected override DataTable TableFrame()
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("ID", Type.GetType("System.Int32"));
		dt.Columns.Add("Title", Type.GetType("System.String"));
		dt.Columns.Add("TimeFormat", Type.GetType("System.String"));
		return dt;
	}
	protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{
		row["TimeFormat"] = GetItem(doc, "T_F");
	}
	protected override string GetWhere()
	{
		string ss = "where (PID=" + MAC_HDAT + ")";
		string key = keyword_sql(get_textbox("Keyword"));
		if (key != "")
			ss += " AND" + key;
		return ss;
	}	
}
/// <summary>
/// Lists items whose PID is MAC_HTRD, showing the Y_1, Y_2, Y_F, X_F and X_2 values.
/// </summary>
public class all_historical_trend : all_common1
{
	protected override DataTable TableFrame()
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("ID", Type.GetType("System.Int32"));
		dt.Columns.Add("Title", Type.GetType("System.String"));

		dt.Columns.Add("YMax", Type.GetType("System.String"));
		dt.Columns.Add("YMin", Type.GetType("System.String"));
		dt.Columns.Add("YFormat", Type.GetType("System.String"));
		dt.Columns.Add("XFormat", Type.GetType("System.String"));
		dt.Columns.Add("XFormat2", Type.GetType("System.String"));
		return dt;
	}
	protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{
		row["YMax"] = GetItem(doc, "Y_1");
		row["YMin"] = GetItem(doc, "Y_2");
		row["YFormat"] = GetItem(doc, "Y_F");
		row["XFormat"] = GetItem(doc, "X_F");
		row["XFormat2"] = GetItem(doc, "X_2");
	}
	protected override string GetWhere()
	{
		string ss = "where (PID=" + MAC_HTRD + ")";
		string key = keyword_sql(get_textbox("Keyword"));
		if (key != "")
			ss += " AND" + key;
		return ss;
	}	
}
/// <summary>
/// Lists items whose PID is MAC_HEVT, showing each item's T_F value as TimeFormat.
/// </summary>
public class all_historical_event : all_common1
{
	protected override DataTable TableFrame()
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("ID", Type.GetType("System.Int32"));
		dt.Columns.Add("Title", Type.GetType("System.String"));
		dt.Columns.Add("TimeFormat", Type.GetType("System.String"));
		return dt;
	}
	protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
	{
		row["TimeFormat"] = GetItem(doc, "T_F");
	}
	protected override string GetWhere()
	{
		string ss = "where (PID=" + MAC_HEVT + ")";
		string key = keyword_sql(get_textbox("Keyword"));
		if (key != "")
			ss += " AND" + key;
		return ss;
	}	
}
}
