/*
 * Grid variant for contact details. SetRow copies the W_P, M_P, F_X and E_M items into the Phone,
 * Mobile, Fax and Email columns, and Name and Group come from N_M and G_P.
 * overview_common1.BindData supplies ID and calls SetRow for each record in the selected group.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
namespace VmCustomer
{
	public class overview_emailweb :overview_common1
	{
		protected override System.Data.DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add("ID",System.Type.GetType("System.Int32"));
			dt.Columns.Add("Name",System.Type.GetType("System.String"));
			dt.Columns.Add("Group",System.Type.GetType("System.String"));
			dt.Columns.Add("Phone",System.Type.GetType("System.String"));
			dt.Columns.Add("Mobile",System.Type.GetType("System.String"));
			dt.Columns.Add("Fax",System.Type.GetType("System.String"));
			dt.Columns.Add("Email",System.Type.GetType("System.String"));
			dt.Columns.Add("Web",System.Type.GetType("System.String"));
			return dt;
		}
		protected override void SetRow(DataRow row, XmlDocument doc, DataTable dt)
		{
			row["Name"]=GetItem(doc,"N_M");
			row["Group"]=GetItem(doc,"G_P");
			row["Phone"]=GetItem(doc,"W_P");
			row["Mobile"]=GetItem(doc,"M_P");
			row["Fax"]=GetItem(doc,"F_X");
			row["Email"]=GetItem(doc,"E_M");
		}
	}

}
