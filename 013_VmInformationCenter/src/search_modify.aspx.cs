/*
 * Edit page for one record. The first load reads the row for the ID query value and fills the form
 * only when match_pw accepts the PW query value against the PWEdit column. It then stores the row
 * ID in the hidden infoid field for modify and delete. The first load also calls step_copy;
 * postbacks call step_inc.
 */
using System;

namespace VmInformationCenter
{		
	public class search_modify : common0
	{
		/// <summary>
		/// Rendered into the page. OnDelete changes _del to 1 so client script can tell the record
		/// was deleted.
		/// </summary>
		protected String DeleteScript="<script>_del=0;</script>";
		
		void Page_Load()
		{
			if(!IsPostBack)
			{
                if (!EnsureLicensed())  return;
				init_page();
				step_copy();
			}
			else
			{
				step_inc();				
			}
		}
			
		void init_page()
		{
			init_title();
			
			String Modify_id=Request.QueryString["ID"];
			int modify_id_value;
			// A missing or non-numeric ID leaves the value at 0, and the query still runs with
			// ID=0.
			int.TryParse(Modify_id,out modify_id_value);
			System.Data.DataTable   dt = get_table("select * from "+TableName()+" Where ID="+modify_id_value.ToString());
			if(dt.Rows.Count>0)
			{
				if(!match_pw(Request.QueryString["PW"],dt.Rows[0]["PWEdit"]))	return;

				// Each field is set in its own try, so a null or non-string column leaves that box
				// unset without stopping the others.
				try
				{
					set_textbox("Title",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Title"]));
				}
				catch(System.Exception){}

                try
                {
                    set_textbox("DirectoryTree", System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Keyword"]));
                }
                catch (System.Exception) { }				
			
				try
				{
					set_textbox("Link",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Link"]));
				}
				catch(System.Exception){}
				
				try
				{
					set_textbox("Information",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Information"]));
				}
				catch(System.Exception){}
				
				try
				{
					set_textbox("PWV",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["PWView"]));			
				}						
				catch(System.Exception){}

				try
				{
					set_textbox("PWE",System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["PWEdit"]));			
				}						
				catch(System.Exception){}
            	
				try
				{
					set_dropdownlist("GroupID",((String)dt.Rows[0]["Group"]).ToString());
				}
				catch(System.Exception){}            				

                // infoid is set only after a password match, and OnModify and OnDelete read it.
                set_hidden_value("infoid", ((int)dt.Rows[0]["ID"]).ToString());
			}
		}
			
		#region
		public void OnAdd(Object s, System.EventArgs e)
		{
			if(!MessageNum(500))
				set_label_value("Msg",get_hidden_value("max"));
			else
				on_add(get_textbox("Information"));
		}
		
		public void OnModify(Object s, System.EventArgs e)
		{
			on_modify(get_hidden_value("infoid"),get_textbox("Information"));
		}
		
		public void OnDelete(Object s, System.EventArgs e)
		{
			delete_information(get_hidden_value("infoid"));
			DeleteScript="<script>_del=1;</script>";
		}
		
		public void OnDirectoryTreeListChanged(System.Object sender, System.EventArgs e)
		{
			set_list_to_textbox("DirectoryTreeList","DirectoryTree");
		}
		#endregion
	}
}
