/*
 * Signs the current user out, writes a VM_Logging row with InOut true for that user, and redirects
 * to the site index. User.Identity still reflects this request's authenticated user after SignOut.
 */
using System;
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
	public class Logout : IXRANEX.base0
	{
		private void Page_Load()
		{
			FormsAuthentication.SignOut();

			string name=User.Identity.Name;
			// Only the text before the first ';' is the username; for example, "admin;extra" gives
			// "admin". An anonymous request has an empty name and returns without logging.
			string username=name.Split(';')[0];
			if (username.Length==0) return;

			OleDbConnection c1=GetCnn();
			// get user id
			string query="select UserID from VM_User Where Username='"+username.Replace("'","''")+"'";
			// The cast to int needs a matching VM_User row.
			int userid=(int)get_db_object(query, GetCnn());
			// insert into the database
			if(username.Length>0)
			{
				c1.Open();
				query="insert into VM_Logging(UserID,ClientAddress,LogTime,InOut) values (?,?,?,?)";
				OleDbCommand c=new OleDbCommand(query,c1);
				// Names are ignored by OleDb, so the order must match the ? markers.
				OleDbParameter UserID=c.Parameters.Add("@UserID",OleDbType.Integer); 
				OleDbParameter ClientAddress=c.Parameters.Add("@ClientAddress",OleDbType.BSTR); 
				OleDbParameter LogTime=c.Parameters.Add("@LogTime",OleDbType.Date); 
				OleDbParameter InOut=c.Parameters.Add("@InOut",OleDbType.Boolean); 
				UserID.Value=userid;
				ClientAddress.Value=Request.UserHostAddress;
				LogTime.Value=System.DateTime.Now;
				InOut.Value=true;
				c.ExecuteNonQuery();
				c1.Close();
				Response.Redirect("../index.htm");
			}
		}
	}
}
