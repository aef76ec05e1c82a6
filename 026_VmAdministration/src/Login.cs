/*
 * Runs the login page. On first load it reads the return URL and query string to lock the username
 * to Administrator, show a privilege message, or sign in directly from the "user" value. A button
 * click checks the typed username and password against VM_User. Each successful login first writes
 * a VM_Logging row with the user's ID, client address, current time and InOut false, then sets the
 * forms authentication cookie and redirects.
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

namespace VmAdministration
{
	public class Login : IXRANEX.base0
	{
		private void Page_Load()
		{
			 if(!IsPostBack)
			 {
				// The second-to-last path segment is the folder of the requested page. For
				// example, "/app/Administration/default.aspx" splits into 4 parts, so b[2] is
				// "Administration". The URL needs at least one '/', or c-2 is negative.
				string a=FormsAuthentication.GetRedirectUrl("", false);
				string[] b=a.Split('/');
				int c=b.Length;
				if(b[c-2]=="Administration")
				{
					// c-2 is for top level.
					TextBox t=(TextBox)FindControl("Username");
					t.Text="Administrator";
					t.ReadOnly=true;
				}
				 // Whether it is redirected from Administration/default.aspx
				 string ad=Request.QueryString["A"];
				 // Any value of "A", even an empty one, shows the message.
				 if (ad!=null)
				 {
					Label lm=(Label)FindControl("Msg");
					lm.Text="No enough privilege.";
				 }
				 // whether directly login
				 string dl=Request.QueryString["user"];
				 // Without a "user" value the page just shows the empty form.
				 if (dl==null) return;
				 if (dl=="guest")
				 {
					OleDbConnection c1=GetCnn();
					string query="select * from VM_User Where Username='guest' AND Password='guest' ";
					DataTable dt=GetTable(query, c1);
					if(dt.Rows.Count>0)
					{
						c1.Open();
						query="insert into VM_Logging(UserID,ClientAddress,LogTime,InOut) values (?,?,?,?)";
						OleDbCommand cmd=new OleDbCommand(query,c1);
						// OleDb binds parameters by position, so these names are ignored and the
						// Add order must match the four ? markers.
						OleDbParameter UserID=cmd.Parameters.Add("1",OleDbType.Integer); 
						OleDbParameter ClientAddress=cmd.Parameters.Add("2",OleDbType.BSTR); 
						OleDbParameter LogTime=cmd.Parameters.Add("3",OleDbType.Date); 
						OleDbParameter InOut=cmd.Parameters.Add("4",OleDbType.Boolean); 
						UserID.Value=(int)dt.Rows[0]["UserID"];
						ClientAddress.Value=Request.UserHostAddress;
						LogTime.Value=System.DateTime.Now;
						// False marks a login. Logout writes true, and logging_right shows false
						// as "Login".
						InOut.Value=false;
						cmd.ExecuteNonQuery();
						c1.Close();
						// 设置认证Cookie
						FormsAuthentication.SetAuthCookie("guest",false);
						Response.Redirect("../applications/InformationCenter/Default.aspx");
						return;
					}
				}
				// Any other "user" value ends up here, and so does "guest" when no guest/guest row
				// exists.
				DirectLogin(dl);
			 }
		 }
          public void OnLoginClick(object s, EventArgs e)
          {
			  TextBox t1=(TextBox)FindControl("Username");
			  TextBox t2=(TextBox)FindControl("Password");
			  Label lm=(Label)FindControl("Msg");
			  if (t1.Text.Length>0 && t2.Text.Length>0)
			  {
				  // The connection comes from UserCnn, chosen by the typed username.
				  OleDbConnection c1=UserCnn(t1.Text);
				  string query="select * from VM_User Where Username=? AND Password=?";
				  OleDbCommand sc=new OleDbCommand(query,c1);
				  sc.Parameters.Add("@Username",OleDbType.VarWChar).Value=t1.Text;
				  sc.Parameters.Add("@Password",OleDbType.VarWChar).Value=t2.Text;
				  DataTable dt=new DataTable();
				  // Fill opens and closes the still-closed connection itself. That is why c1 is
				  // opened explicitly only around the insert.
				  new OleDbDataAdapter(sc).Fill(dt);
				  if(dt.Rows.Count>0)
				  {
						query="insert into VM_Logging(UserID,ClientAddress,LogTime,InOut) values (?,?,?,?)";
						OleDbCommand c=new OleDbCommand(query,c1);
						OleDbParameter UserID=c.Parameters.Add("1",OleDbType.Integer); 
						OleDbParameter ClientAddress=c.Parameters.Add("2",OleDbType.BSTR); 
						OleDbParameter LogTime=c.Parameters.Add("3",OleDbType.Date); 
						OleDbParameter InOut=c.Parameters.Add("4",OleDbType.Boolean); 
						UserID.Value=(int)dt.Rows[0]["UserID"];
						ClientAddress.Value=Request.UserHostAddress;
						LogTime.Value=System.DateTime.Now;
						InOut.Value=false;
						c1.Open();
						c.ExecuteNonQuery();
						c1.Close();
						// 设置认证Cookie
						FormsAuthentication.RedirectFromLoginPage(t1.Text, false);
						UserRedirect(t1.Text);
				  return;
				  }
			  }
			  // Reached when either field is empty or no row matches the pair.
			  lm.Text="Invalid username or password.";
          }
	}
}
