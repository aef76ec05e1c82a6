/*
 * Shows the Information text of the row whose PID comes from hidden field pid, HTML-decoded, in
 * the Information textbox. It locks the textbox and the Modify button unless may_super allows
 * editing. OnModify passes the pid and the textbox text to on_modify_system.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

using System.Web.Mail;

namespace IXRANEX
{
	public class CategoryList : base0
	{
		private void Page_Load()
		{
			if (!IsPostBack)
			{
				page_init();
				step_copy();
			}
			else
				step_inc();
		}
		public void OnModify(Object s, EventArgs e)
		{
			on_modify_system(get_hidden_value("pid"), get_textbox("Information"));
		}
		public void page_init()
		{
			int pid;
			// A non-numeric pid leaves pid at 0, so the query asks for PID=0.
			int.TryParse(get_hidden_value("pid"), out pid);
			object o = get_db_object("select Information from " + TableName() + " Where PID=" + pid,
				GetCnn());
			string info = "";
			try
			{
				// If the value is DBNull or not a string, the cast throws and info stays empty.
				info = (string)o;
			}
			catch (Exception)
			{ }
			set_textbox("Information", HttpUtility.HtmlDecode(info));
			if (may_super() == false)
			{
				TextBox tb = (TextBox)FindControl("Information");
				tb.ReadOnly = true;
				Button bt = (Button)FindControl("Modify");
				bt.Enabled = false;
			}
		}
	}
}
