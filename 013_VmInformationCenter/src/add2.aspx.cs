/*
 * Post page limited to users whose identity name has "1" as its third ';'-separated field. Both
 * the first load and submit check this and redirect to error.htm otherwise. Submit rejects a title
 * that already exists. Otherwise it inserts a row whose Information is a dashed header with the
 * time, the author and the encoded pen name, followed by the encoded text, with Visit and Reply
 * set to zero.
 */
using System;
using System.Web.UI.WebControls;

namespace VmInformationCenter
{		
	public class add2 : common0
	{
		void Page_Load()
		{
			if(!IsPostBack)
			{
                if (!EnsureLicensed())  return;
				String right=User.Identity.Name.Split(new char[]{';'})[2];
				if(right!="1")
					Response.Redirect("error.htm");
			}
		}
		
		#region
		public void OnSubmit(Object s, System.EventArgs e)
		{
			// Checked again here because the load-time check runs only when the request is not a
			// postback.
			if(User.Identity.Name.Split(new char[]{';'})[2]!="1")
			{
				Response.Redirect("error.htm");
				return;
			}
			//get textbox content
			TextBox Title=(TextBox)FindControl("Title");
			TextBox PenName=(TextBox)FindControl("PenName");
			TextBox Information=(TextBox)FindControl("Information");
			Label Msg=(Label)FindControl("Msg");

			OleDbConnection cnn=GetCnn();
			
			//Check whether existed
			if(tb_existed("select Title from "+TableName()+" Where Title=@txt",System.Web.HttpUtility.HtmlEncode(Title.Text)))
				Msg.Text="The title is existed in the database.";
			else
			{				
				// The stored Title is HTML-encoded the same way as in the existence check, so a
				// repeated title is found.
				String info="--------------------------------------------------\r\n";
				info+=System.DateTime.Now.ToString()+"   "+User.Identity.Name.Split(new char[]{';'})[0]+"   "+System.Web.HttpUtility.HtmlEncode(PenName.Text)+"\r\n";
				info+="--------------------------------------------------\r\n";
				info+=System.Web.HttpUtility.HtmlEncode(Information.Text);
				
				//Create Command
				OleDbCommand   cmd = new OleDbCommand("insert into "+TableName()+"([DateTime], Author,Title,Information,Visit,Reply) values (?,?,?,?,?,?)",cnn);				
				//Add Parameters
				cmd.Parameters.Add("",OleDbType.Date).Value=System.DateTime.Now;//date
				// The author is the first ';'-separated field of the identity name; for example
				// "a;b;1" gives "a".
				cmd.Parameters.Add("",OleDbType.Char).Value=User.Identity.Name.Split(new char[]{';'})[0];//author
                cmd.Parameters.Add("", OleDbType.Char).Value = System.Web.HttpUtility.HtmlEncode(Title.Text);//title
				cmd.Parameters.Add("",OleDbType.Char).Value=info;//information
				cmd.Parameters.Add("",OleDbType.SmallInt).Value=0;//visit
				cmd.Parameters.Add("",OleDbType.SmallInt).Value=0;//reply

				// The connection is opened just for the insert and closed right after it.
				cnn.Open();
				//execute command
				cmd.ExecuteNonQuery();
				cnn.Close();
				Msg.Text=get_hidden_value("suc");				
			}
		}		
		#endregion
	}
}
