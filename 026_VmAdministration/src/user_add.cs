/*
 * Adds a VM_User row from twelve text boxes. It first queries for the typed username; if any row
 * already has it, it shows "existed." and inserts nothing. Return goes back to user.aspx.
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
	public class user_add : IXRANEX.base0
	{
		//---------------------------------------------Click New
		public void OnSubmit(object s, EventArgs e)
		{
			TextBox t1=(TextBox)FindControl("UserInfo");
			TextBox t2=(TextBox)FindControl("Username");
			TextBox t3=(TextBox)FindControl("Password");
			TextBox t4=(TextBox)FindControl("SameAs");
			TextBox t5=(TextBox)FindControl("Limited1");
			TextBox t6=(TextBox)FindControl("Limited2");
			TextBox t7=(TextBox)FindControl("Limited3");
			TextBox t8=(TextBox)FindControl("Read");
			TextBox t9=(TextBox)FindControl("Post");
			TextBox t10=(TextBox)FindControl("Modify");
			TextBox t11=(TextBox)FindControl("Super");
			TextBox t12=(TextBox)FindControl("Group");
			Label lb=(Label)FindControl("Msg");

			// The check and the insert use separate connections.
			string query="select * from VM_User Where Username=?";
			OleDbCommand myCommand=new OleDbCommand(query, GetCnn());
			myCommand.Parameters.Add("@Username",OleDbType.VarWChar).Value=t2.Text;
			OleDbDataAdapter myAdapter=new OleDbDataAdapter(myCommand);
			DataSet ds=new DataSet();
			myAdapter.Fill(ds);
			DataTable dt=ds.Tables[0];
			// Only a username with no existing row reaches the insert.
			if (dt.Rows.Count==0)
			{
				OleDbConnection c1=GetCnn();
				c1.Open();
				// The brackets quote column names that clash with SQL keywords, such as Group.
				query="insert into VM_User(UserInformation, Username, [Password], SameAs, [Limited1], [Limited2], [Limited3], [Read], [Post], [Modify], [Super], [Group]) values (?,?,?,?,?,?,?,?,?,?,?,?)";
				OleDbCommand c=new OleDbCommand(query,c1);
				// OleDb ignores these names, so the Add order must match the column list above one
				// for one.
				OleDbParameter UserInfo=c.Parameters.Add("@UserInfo",OleDbType.VarWChar); 
				OleDbParameter Username=c.Parameters.Add("@Username",OleDbType.VarWChar); 
				OleDbParameter Password=c.Parameters.Add("@Password",OleDbType.VarWChar);
				OleDbParameter SameAs=c.Parameters.Add("@SameAs",OleDbType.VarWChar);
				OleDbParameter Limited1=c.Parameters.Add("@Limited1",OleDbType.VarWChar);
				OleDbParameter Limited2=c.Parameters.Add("@Limited2",OleDbType.VarWChar);
					OleDbParameter Limited3=c.Parameters.Add("@Limited3",OleDbType.VarWChar);
				OleDbParameter Read=c.Parameters.Add("@Read",OleDbType.VarWChar);
				OleDbParameter Post=c.Parameters.Add("@Post",OleDbType.VarWChar);
				OleDbParameter Modify=c.Parameters.Add("@Modify",OleDbType.VarWChar);
				OleDbParameter Super=c.Parameters.Add("@Super",OleDbType.VarWChar);
				OleDbParameter Group=c.Parameters.Add("@Group",OleDbType.VarWChar);
				UserInfo.Value=t1.Text;
				Username.Value=t2.Text;
				Password.Value=t3.Text;
				SameAs.Value=t4.Text;
				Limited1.Value=t5.Text;
				Limited2.Value=t6.Text;
				Limited3.Value=t7.Text;
				Read.Value=t8.Text;
				Post.Value=t9.Text;
				Modify.Value=t10.Text;
				Super.Value=t11.Text;
				Group.Value=t12.Text;
				// The finally block closes the connection even if the insert throws. The exception
				// still propagates, so the success text is not set.
				try{c.ExecuteNonQuery();}
				finally{c1.Close();}
				lb.Text="Sucseessfull to add the new user.";
			}
			else lb.Text="existed.";
		}
		public void OnReturn(object s, EventArgs e)
		{
			Response.Redirect("user.aspx");
		}
	}
}
