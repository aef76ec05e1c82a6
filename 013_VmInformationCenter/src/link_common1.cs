/*
 * Pages for link items whose information XML holds a path under P_T and a content type under T_P.
 * On first request the base class runs init_page. link_add disables Modify, and also Add when
 * posting is not allowed. link_modify checks the edit password and fills the textboxes. link_main
 * checks the view password, resolves the path under the application, refuses paths outside the
 * physical application folder, and streams the file with the stored content type.
 */
using System;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;
using System.Data;

namespace VmInformationCenter
{
	public class link_common1 : base1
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
			
		protected virtual void init_page()
		{
		}
		/// <summary>
		/// CreateInfo and SetPage use the same keys, so saved values return to the same textboxes.
		/// </summary>
		protected override void CreateInfo(XmlDocument doc)
		{
			AddItem(doc,"P_T",get_textbox("Path"));
			AddItem(doc,"T_P",get_textbox("Type"));
		}
		protected void SetPage(XmlDocument doc)
		{
			set_textbox("Path",GetItem(doc,"P_T"));
			set_textbox("Type",GetItem(doc,"T_P"));
		}	

		protected void OnAdd(object s, EventArgs e)
		{
			on_add_with_pid(LINK_DATA,CreateInfo());
		}

		protected void OnTypeListChanged(object s, EventArgs e)
		{
			// Copies the value chosen in TypeList into the Type textbox.
			set_list_to_textbox("TypeList","Type");
		}

	};

	public class link_add : link_common1
	{
		protected override void init_page()
		{
			init_title();
			disable_button("Modify");
			if ( ! may_post())
				disable_button("Add");
		}
	}

	public class link_modify : link_common1
	{
		protected override void init_page()
		{			
			init_title();
			DataRow row=this.row;
			
			if (row!=null)
			{
				// If the PW query value does not match, the page stays unfilled.
				if ( ! match_pw(Request.QueryString["PW"], row["PWEdit"] ) )
					return ;

				set_hidden_value("infoid",((int)row["ID"]).ToString());

				modify_title_directorytree=row;

				XmlDocument doc=get_xml_information(row);

				SetPage(doc);

			}
		}
	}

	public class link_main : link_common1
	{		
		protected override void init_page()
		{
			DataRow row=this.row;
			if (row!=null)
			{
				if ( ! match_pw(Request.QueryString["PW"], row["PWView"] ) )
					return ;
				
				XmlDocument doc=get_xml_information(row);

				string appdir=Request.ApplicationPath;
				string subdir="";
				
				if (appdir[appdir.Length - 1] != '/') subdir = "/";
				
				string formpath= Request.ApplicationPath+subdir+GetItem(doc,"P_T");
					
			
				string locpath=MapPath(formpath);
				// The mapped path must lie inside the physical application folder; otherwise
				// nothing is written.
				if (!is_inside_folder(Request.PhysicalApplicationPath, locpath))
					return ;
				
				Response.ContentType=GetItem(doc,"T_P");
				Response.WriteFile(locpath);
				// Ends the response so no page markup follows the file content.
				Response.End();
				
			}
		}

		/// <summary>
		/// Both paths are made absolute first; adding a trailing separator to the base stops a
		/// sibling folder from matching, e.g. C:\app2\f.txt does not start with C:\app\. The
		/// comparison ignores case.
		/// </summary>
		private static bool is_inside_folder(string basedir, string file)
		{
			string basefull=System.IO.Path.GetFullPath(basedir);
			if (!basefull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				basefull+=System.IO.Path.DirectorySeparatorChar;
			string filefull=System.IO.Path.GetFullPath(file);
			return filefull.StartsWith(basefull, StringComparison.OrdinalIgnoreCase);
		}
	}

}
