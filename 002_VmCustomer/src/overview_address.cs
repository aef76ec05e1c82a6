/*
 * Grid variant that shows each customer's Name, Group and Address. overview_common1.BindData
 * builds the table from TableFrame and fills it through SetRow.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
namespace VmCustomer
{
	public class overview_address :overview_common1
	{
		protected override System.Data.DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			// ID is filled by BindData before SetRow runs.
			dt.Columns.Add("ID",System.Type.GetType("System.Int32"));
			dt.Columns.Add("Name",System.Type.GetType("System.String"));
			dt.Columns.Add("Group",System.Type.GetType("System.String"));
			dt.Columns.Add("Address",System.Type.GetType("System.String"));
			return dt;
		}
		protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
		{
			row["Name"]=GetItem(doc,"N_M");
			row["Group"]=GetItem(doc,"G_P");
			row["Address"]=GetItem(doc,"A_D");
		}
	}
}
