/*
 * On the first request only, fills the discussion message for the hidden prj_id through the
 * inherited LoadDiscussion; postbacks skip it.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

using System.Web.Mail;
using System.Net.Mail;

namespace IXRANEX
{
	public class control_panel : base1
	{
		private void Page_Load()
		{
			if (!IsPostBack)
				LoadDiscussion();
		}
	}
}
