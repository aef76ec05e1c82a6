/*
 * Code-behind for the add/modify page. The first load checks the license, disables controls the
 * user has no right to, and fills the plugin lists. Postbacks only call step_inc. Adding is gated
 * by MessageNum(500), and choosing a plugin copies its Link into the Link textbox.
 */
using System;
using System.Web.UI.WebControls;

namespace VmInformationCenter
{		
	public class add1 : common0
	{
		void Page_Load()
		{
			if(!IsPostBack)
			{
                // When EnsureLicensed fails it has already redirected to the trial page, so the
                // rest of the setup is skipped.
                if (!EnsureLicensed())  return;
				//---check right first
				if(!may_post()) disable_button("Add");		
				if(!may_super())
				{
					disable_panel("plugpanel");
					disable_dropdownlist("category");
					disable_dropdownlist("plug");		
				}
				plugin_list();
				disable_button("Modify");
				init_title();
			}
			else
				step_inc();
		}
		
		#region
		public void OnAdd(Object s, System.EventArgs e)
		{
			if(!MessageNum(500))
			{
				//--invalid message number
				Label error=(Label)FindControl("Msg");
				// MessageNum returned false, so the message shown comes from the hidden "max"
				// field.
				error.Text=get_hidden_value("max");
			}
			else
				on_add(get_textbox("Information"));
		}
		
		public void OnModify(Object s, System.EventArgs e)
		{
			on_modify(get_hidden_value("infoid"),((TextBox)FindControl("Information")).Text);
		}		
		#endregion
		
		public void OnChange1(System.Object sender, System.EventArgs e)
		{
			plugin_list1_changed();
		}
		
		public void OnChange2(System.Object sender, System.EventArgs e)
		{
			DropDownList plug=(DropDownList)FindControl("plug");
			// Index 0 is the placeholder that plugin_list inserts, so it triggers no lookup.
			if(plug.SelectedIndex!=0)
			{
				String cmd;
				String str;
				try
				{
					cmd="select Link from VM_Plug where Name='"+plug.SelectedValue.Replace("'","''")+"'";
					str=(String)get_db_object(cmd,GetCnn());
					set_textbox("Link",str);
				}
				catch(System.Exception)
				{
					Label error=(Label)FindControl("Msg");
					// Any failure in the lookup shows the hidden "err" text instead of
					// propagating.
					error.Text=get_hidden_value("err");
				}
			}
		}	

		public void OnDirectoryTreeListChanged(System.Object sender, System.EventArgs e)
		{
			set_list_to_textbox("DirectoryTreeList","DirectoryTree");
		}	
	}
}
