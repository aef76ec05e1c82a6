/*
 * Lists logins and logouts between the dt1 and dt2 query values, joined with usernames, optionally
 * filtered to one username. Paging is turned on only when there are more rows than fit on a page.
 * After binding, it rewrites the InOut column as Login or Logout text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using IXRANEX;

namespace VmAdministration
{
	public class logging_right : IXRANEX.base0
	{
		private void BindData()
		{
			string Username=Request.QueryString["Username"];
			// OleDb binds by position, so parameters are added in the order these markers appear:
			// t1, t2, then Username.
			string query="select Username, ClientAddress, LogTime, InOut from VM_User, VM_Logging Where VM_User.UserID=VM_Logging.UserID AND LogTime>=@t1 AND LogTime<@t2";
			// An empty Username drops the user filter. logging_left always sends the key, even
			// when the value is empty.
			if (Username.Length>0)
				query="select Username, ClientAddress, LogTime, InOut from VM_User, VM_Logging Where VM_User.UserID=VM_Logging.UserID AND LogTime>=@t1 AND LogTime<@t2 AND Username=@Username";
			OleDbCommand myCommand=new OleDbCommand(query, GetCnn());
			// QueryString lookups ignore case, so "dt1" finds the "DT1" that logging_left sends.
			myCommand.Parameters.Add("@t1",OleDbType.Date).Value=DateTime.Parse(Request.QueryString["dt1"]);
			myCommand.Parameters.Add("@t2",OleDbType.Date).Value=DateTime.Parse(Request.QueryString["dt2"]);
			if (Username.Length>0)
				myCommand.Parameters.Add("@Username",OleDbType.VarWChar).Value=Username;

			OleDbDataAdapter myAdapter=new OleDbDataAdapter(myCommand);
			DataSet ds=new DataSet();
			myAdapter.Fill(ds);
			DataGrid grid=(DataGrid)FindControl("grid");
			DataTable dt=ds.Tables[0];
			// For example, with PageSize 10, 25 rows turn paging on and 8 rows turn it off.
			grid.AllowPaging=(dt.Rows.Count>grid.PageSize)?true:false;
			grid.DataSource=dt;
			grid.DataBind();
			// display login out
			for (int i=0; i<grid.Items.Count; i++)
			{
				// Cell 3 holds InOut rendered as "True" or "False". Only the items on the current
				// page are rewritten.
				string temp=grid.Items[i].Cells[3].Text;
				if (temp.ToUpper().CompareTo("FALSE")==0) grid.Items[i].Cells[3].Text="Login";
				else grid.Items[i].Cells[3].Text="Logout";
			}
		}
	
		private void Page_Load()
		{
			if(!IsPostBack)
			{
				BindData();
			}
		}

		public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}
	}
}
