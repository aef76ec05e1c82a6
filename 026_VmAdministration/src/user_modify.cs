/*
 * Edits one VM_User row chosen by the UserID query value. On first load it copies that row's
 * columns into twelve text boxes. Submit rejects a username held by any other UserID, then updates
 * all columns except UserID, which comes only from the query string. Return goes back to
 * user.aspx.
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
	public class user_modify : IXRANEX.base0
	{
		private void Page_Load()
		{
			 if(!IsPostBack)
			 {
				// First time load
				int id;
				// A missing or non-numeric UserID leaves id at 0. If no row has that ID, the form
				// stays blank.
				int.TryParse(Request.QueryString["UserID"], out id);
				OleDbConnection c1=GetCnn();
				string query="select * from VM_User Where UserID="+id;
				DataTable dt=GetTable(query, c1);

				if(dt.Rows.Count>0)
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
					// Casting DBNull to string throws, so these columns must be non-null. Only
					// SameAs and Group are guarded.
					t1.Text=(string)dt.Rows[0]["UserInformation"];
					t2.Text=(string)dt.Rows[0]["Username"];
					t3.Text=(string)dt.Rows[0]["Password"];
					// may have null value
					try {t4.Text=(string)dt.Rows[0]["SameAs"];} catch (Exception) {}
					t5.Text=(string)dt.Rows[0]["Limited1"];
					t6.Text=(string)dt.Rows[0]["Limited2"];
					t7.Text=(string)dt.Rows[0]["Limited3"];
					t8.Text=(string)dt.Rows[0]["Read"];
					t9.Text=(string)dt.Rows[0]["Post"];
					t10.Text=(string)dt.Rows[0]["Modify"];
					t11.Text=(string)dt.Rows[0]["Super"];
					
					// Group is cleared first, so a failed cast below leaves it empty.
					t12.Text="";
					try {t12.Text=(string)dt.Rows[0]["Group"];} catch (Exception) {}
				}
			 }
		 }	

		public void OnSubmit(object s, EventArgs e)
		{
			 // Submit - Do not allow to set UserID
			 string UserID=Request.QueryString["UserID"];
			 int id;
			 // The query string survives the postback, so the same id selects the row to update.
			 int.TryParse(UserID, out id);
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
			
			 // check existance
			if (tb_existed("select * from VM_User Where Username='"+t2.Text.Replace("'","''")+"' AND UserID<>"+id)){	
				lb.Text="The user is existed in the database.";
				return;
			}
			OleDbConnection c1=GetCnn();
			 c1.Open();
			 string query="Update VM_User Set UserInformation=?, Username=?,[Password]=?,SameAs=?, " +
			    "[Limited1]=?, [Limited2]=?, [Limited3]=?, [Read]=?, [Post]=?, [Modify]=?, " +
					"[Super]=?, [Group]=? Where UserID=?";
			OleDbCommand c=new OleDbCommand(query,c1);
			c.Parameters.Add("@UserInfo",OleDbType.VarWChar).Value=t1.Text;
			c.Parameters.Add("@Username",OleDbType.VarWChar).Value=t2.Text;
			c.Parameters.Add("@Password",OleDbType.VarWChar).Value=t3.Text;
			c.Parameters.Add("@SameAs",OleDbType.VarWChar).Value=t4.Text;
			c.Parameters.Add("@Limited1",OleDbType.VarWChar).Value=t5.Text;
			c.Parameters.Add("@Limited2",OleDbType.VarWChar).Value=t6.Text;
			c.Parameters.Add("@Limited3",OleDbType.VarWChar).Value=t7.Text;
			c.Parameters.Add("@Read",OleDbType.VarWChar).Value=t8.Text;
			c.Parameters.Add("@Post",OleDbType.VarWChar).Value=t9.Text;
			c.Parameters.Add("@Modify",OleDbType.VarWChar).Value=t10.Text;
			c.Parameters.Add("@Super",OleDbType.VarWChar).Value=t11.Text;
			c.Parameters.Add("@Group",OleDbType.VarWChar).Value=t12.Text;
			// UserID is added last to match the final ? in the WHERE clause.
			c.Parameters.Add("@UserID",OleDbType.Integer).Value=id;
			c.ExecuteNonQuery();
			 c1.Close();
			// This text is shown whether or not any row matched the id.
			lb.Text="Successfully modified.";
		}
		public void OnReturn(object s, EventArgs e)
		{
			Response.Redirect("user.aspx");
		}
	}
}
