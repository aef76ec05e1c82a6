/*
 * Web page class whose first, non-postback load writes a script that declares ServerPort. The
 * value is the port read from the first line of the stored configuration text, the same port
 * ControllerClient listens on.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VmIOServices
{
	public class IOServerPort : common0
	{
		private void Page_Load()
		{
			// On a postback ServerPort keeps its initial empty string.
			if(!IsPostBack)
				this.ServerPort="<script type=text/javascript> var ServerPort="+GetPort()+"</script>";
		}
		private int GetPort()
		{  
			OleDbConnection cnn = base.GetCnn();
			string info = (string)base.get_db_object("select Information from VM_IOServices where ID=1",cnn);
			info=info.Replace("\n","\r");
			info=info.Replace("\r\r","\r");
			string[] lines=info.Split('\r');
			string line=lines[0];
			line=line.TrimEnd();
			line=line.TrimStart();
			return int.Parse(line);
		}
		public string ServerPort="";
	}
}
