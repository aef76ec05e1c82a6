/*
 * Base page for detail lists. The first request sets the default sort DDate DESC, a date range
 * from thirty years back to the end of today, and any Keyword from the query string, then binds
 * the data; postbacks call step_inc instead. OnCommand dispatches the grid's Edit, View and
 * Directory row commands.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

namespace VmInformationCenter
{
	public class detail_common1 : IXRANEX.base1
	{
		void Page_Load()
		{
			if (!IsPostBack)
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}

		protected void init_page()
		{
			set_hidden_value("sort","DDate DESC");
			DateTime dt1=first_date;
			// Midnight tomorrow minus one tick is the last instant of today, so an inclusive <=
			// test still includes everything dated today.
			DateTime dt2=DateTime.Today.AddDays(1).AddTicks(-1);

			set_date_dropdownlist("DA3","DA2","DA1",30);
			set_date("DA3","DA2","DA1",dt1);
			set_date_dropdownlist("DB3","DB2","DB1",30);
			set_date("DB3","DB2","DB1",dt2);

			set_hidden_value("dt1",dt1.ToString());
			set_hidden_value("dt2",dt2.ToString());

			string keyword=Request.QueryString["Keyword"];
			if (keyword!=null)
				set_textbox("Keyword",keyword);
			BindData();
		}

		protected override DateTime get_first_date()
		{
			return DateTime.Now.AddYears(-30);
		}

		protected override void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			int pid;
			switch (e.CommandName)
			{
				case "Edit":
					pid=get_pid(e);
					// A non-zero pid sends the row through the plugin variants of modify and open.
					if (pid!=0)
						grid_modify_information_with_plugin(e);
					else
						grid_modify_information(e);
					break;
				case "View":
					pid=get_pid(e);
					if (pid!=0)
						grid_open_information_with_plugin(e);
					else
					{
						string link=grid_get_link(e);
						if (link.Length>0)
							grid_open_information_with_link(link,e);
						else
							grid_open_information(e);
					}
					break;
				case "Directory":
					// The link text in cell 3 is HTML-decoded into Keyword, the grid is moved back
					// to page 0 and the data is rebound, so the list narrows to that directory; an
					// exception from the page reset is ignored.
					set_textbox("Keyword",HttpUtility.HtmlDecode(((LinkButton)e.Item.Cells[3].Controls[0]).Text));
					try
					{
						set_grid_page("grid",0);
					}
					catch (Exception) {}
					BindData();
					break;
			}
		}
	}
}
