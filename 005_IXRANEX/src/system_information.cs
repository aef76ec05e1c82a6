/*
 * Edits six fields stored as XML in the Information column of the row whose PID equals hidden
 * field sys. init_page reads each item by its key into a textbox. OnSubmit rebuilds the XML from
 * the same textboxes under the same keys and passes it with sys to on_modify_system. Submit is
 * disabled unless may_super allows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Xml;
using System.IO;

using System.Web.Mail;

namespace IXRANEX
{
	public class system_information : base0
	{
		private void Page_Load()
		{
			if (!IsPostBack)
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}
		public void OnSubmit(Object s, EventArgs e)
		{
			on_modify_system(get_hidden_value("sys"), CreateInfo());
		}
		public void init_page()
		{
			int sys;
			// A non-numeric sys leaves 0, so the query uses PID=0. When no row matches, the
			// textboxes stay as they are.
			int.TryParse(get_hidden_value("sys"), out sys);
			DataTable dt = get_table("select Information from " + TableName() + " Where PID=" + sys);
			if (dt.Rows.Count > 0)
			{
				XmlDocument doc = get_xml_information(dt.Rows[0]);
				set_textbox("BusinessName", GetItem(doc, "B_N"));
				set_textbox("Address", GetItem(doc, "A_D"));
				set_textbox("Telephone", GetItem(doc, "T_E"));
				set_textbox("Fax", GetItem(doc, "F_X"));
				set_textbox("Email", GetItem(doc, "E_M"));
				set_textbox("Website", GetItem(doc, "W_B"));
			}
			if (may_super() == false)
			{
				Button bt = (Button)FindControl("Submit");
				bt.Enabled = false;
			}
		}
		private string CreateInfo()
		{
			XmlDocument doc = new XmlDocument();
			string def = "<root></root>";
			doc.Load(new StringReader(def));

			// The keys must match those read in init_page, or saved values would not load back
			// into the same boxes.
			AddItem(doc, "B_N", get_textbox("BusinessName"));
			AddItem(doc, "A_D", get_textbox("Address"));
			AddItem(doc, "T_E", get_textbox("Telephone"));
			AddItem(doc, "F_X", get_textbox("Fax"));
			AddItem(doc, "E_M", get_textbox("Email"));
			AddItem(doc, "W_B", get_textbox("Website"));

			StringWriter sw = new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
	}
}
