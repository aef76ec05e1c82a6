/*
 * Shows all VM_User rows in a DataGrid sorted by UserInformation. The grid supports in-place
 * editing of password, Read and Post, deleting rows, and redirects to the modify and add pages.
 * Each handler first changes grid state, such as EditItemIndex or CurrentPageIndex, and then calls
 * BindData to reload from the database. Page_Load binds only on the first request.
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
using System.Web.UI.HtmlControls;
using IXRANEX;

namespace VmAdministration
{
	public class user : IXRANEX.base0
	{
		private void BindData()
		{
			string query="select * from VM_User";
			OleDbCommand myCommand=new OleDbCommand(query, GetCnn());
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(myCommand);
			DataSet ds=new DataSet();
			myAdapter.Fill(ds);
	
			// Binding a DataTable uses its DefaultView, so this sort order reaches the grid.
			ds.Tables[0].DefaultView.Sort="UserInformation";
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.DataSource=ds.Tables[0];
			grid.DataBind();
		}
	
		private void Page_Load()
		{
			if(!IsPostBack)
			{
				BindData();
			}
		}

		public void OnEdit(Object sender, DataGridCommandEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");
			// ItemIndex is relative to the current page, as EditItemIndex expects.
			grid.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		public void OnCancel(Object sender, DataGridCommandEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.EditItemIndex=-1;
			BindData();
		}

		public void OnUpdate(object sender, DataGridCommandEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");

			// The code expects this cell layout: cell 0 holds UserID as plain text, and in edit
			// mode cells 1 to 3 each hold a TextBox as their first control.
			string UserID			=e.Item.Cells[0].Text;
			string password			=((TextBox)e.Item.Cells[1].Controls[0]).Text;
			string read				=((TextBox)e.Item.Cells[2].Controls[0]).Text;
			string post				=((TextBox)e.Item.Cells[3].Controls[0]).Text;
	
			OleDbConnection c1=GetCnn();
			c1.Open();
			string query="Update VM_User Set [Password]=?, [Read]=?, [Post]=? Where UserID=?";
			OleDbCommand c=new OleDbCommand(query,c1);
			c.Parameters.Add("@Password",OleDbType.VarWChar).Value=password;
			c.Parameters.Add("@Read",OleDbType.VarWChar).Value=read;
			c.Parameters.Add("@Post",OleDbType.VarWChar).Value=post;
			// int.Parse throws if cell 0 is not numeric.
			c.Parameters.Add("@UserID",OleDbType.Integer).Value=int.Parse(UserID);

			c.ExecuteNonQuery();
			c1.Close();
	
			grid.EditItemIndex=-1;
			BindData();
		}
		
		public void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Modify":
					Response.Redirect("modify.aspx?UserID="+e.Item.Cells[0].Text);
					return;

				case "Delete":
					// A row whose fifth cell reads exactly "Administrator" is never deleted.
					if(e.Item.Cells[4].Text.CompareTo("Administrator")==0) return;
					int id;
					// If parsing fails, id stays 0, so the delete targets UserID 0.
					int.TryParse(e.Item.Cells[0].Text, out id);
					OleDbConnection d1=GetCnn();
					d1.Open();
					string query="delete from VM_User where UserID="+id;
					OleDbCommand c2=new OleDbCommand(query,d1);
					c2.ExecuteNonQuery();
					d1.Close();
					BindData();
					break;
			}
		}

		public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		public void Item_Bound(Object sender, DataGridItemEventArgs e)
		{
			// Every other row type must have a LinkButton as the first control of its last cell,
			// or the cast throws.
			if (e.Item.ItemType==ListItemType.Header || e.Item.ItemType==ListItemType.Footer) return;
			// set confirm box
			int num=e.Item.Cells.Count;
			TableCell tc=e.Item.Cells[num-1];
			LinkButton lb=(LinkButton)tc.Controls[0];
			// Returning false from confirm cancels the postback, so the delete command never
			// fires.
			lb.Attributes.Add("onclick", "javascript: return confirm('Are you sure you want to delete?')");
			// mouse effect
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// currentcolor is a page-wide script variable that holds the row's color until
				// mouseout restores it.
				e.Item.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");  
				e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");  
			}
		}

		public void OnAdd(object s, EventArgs e)
		{
			Response.Redirect("add.aspx");
		}
	}
}
