/*
 * Forum view of one post. The first load shows the HTML-decoded title and information for the ID
 * query value, with no password check. Reply passes the raw ID on to reply.aspx.
 */
using System;

namespace VmInformationCenter
{		
	public class search_open2 : common0
	{
		void Page_Load()
		{
			if(!IsPostBack)
			{
                if (!EnsureLicensed())  return;
				int id_value;
				int.TryParse(Request.QueryString["ID"],out id_value);
				// A non-numeric ID becomes 0, and the query runs with that value.
				System.Data.DataTable   dt = get_table("select Title,Information from "+TableName()+" Where ID="+id_value.ToString());
				if(dt.Rows.Count>0)
				{	
					try
					{
						set_textbox("Title",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Title"]));
					}
					catch(System.Exception){}
					
					try
					{
						set_textbox("Information",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Information"]));
					}
					catch(System.Exception){}					
				}
			}
		}
		
		#region
		public void OnReply(Object s, System.EventArgs e)
		{
			Response.Redirect("reply.aspx?ID="+Request.QueryString["ID"]);
		}		
		#endregion
	}
}
