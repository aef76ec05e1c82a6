using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace VmSchedule
{
/// <summary>
/// Schedule grid page whose table supplies the columns BindData fills.
/// </summary>
public class panel : overview_common1 {

	/// <summary>
	/// Column names and types must match BindData, which writes int IDs and string Time and Content
	/// values.
	/// </summary>
	protected override DataTable TableFrame() 
	{
		DataTable dt=new DataTable();
		dt.Columns.Add("ID",Type.GetType("System.Int32"));
		dt.Columns.Add("Time",Type.GetType("System.String"));
		dt.Columns.Add("Content",Type.GetType("System.String"));
		return dt;
	}

}

}
