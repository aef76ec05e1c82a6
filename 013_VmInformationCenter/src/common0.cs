/*
 * Base page between base0 and each page class. A single VmApp is created on first use and kept in
 * Application state under appstr, so all requests share it. EnsureLicensed, MessageNum and
 * GetAppletValue pass it this assembly's name. EnsureLicensed either writes a License script,
 * holding the licensed text or "Trial" with the minutes since dt, or redirects to the trial page.
 * The other members build the plugin dropdowns, hide grid columns according to rights and hidden
 * options, and compose the listing SQL from the hidden search fields.
 */
using System.Reflection;
using System;
using System.Web;
using System.Security;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web.Security;
using IXRANEX;

namespace VmInformationCenter
{
    public class common0 : base0
    {
        /// <summary>
        /// This is set once, when the class is first used, so the trial minutes count from then and
        /// not from each request.
        /// </summary>
        static System.DateTime dt = System.DateTime.Now;
        string appstr = "VM Information Center Basic";

        protected bool MessageNum(int Num)
        {            
            VmApp app = GetApp();
            
            // When the strict check passes, no count limit applies; otherwise within_limit(Num)
            // decides.
            if (app.CheckLicenseStrict(Assembly.GetExecutingAssembly().GetName().Name))
                return true;
            else
                return within_limit(Num);
        }
        
		protected bool EnsureLicensed()
		{
            VmApp app = GetApp();

            if (app.CheckLicense(Assembly.GetExecutingAssembly().GetName().Name))
            {
                System.DateTime dt0 = System.DateTime.Now;
                //--get interval time
                long tt = (dt0.Ticks - dt.Ticks) / 10000 / 1000 / 60;
                //--add License js
                if (app.Msg.Length > 0)
                    License = "<Script language=JavaScript>License='" + app.Msg + "'</Script>";
                else
                    License = "<Script language=JavaScript>Module='" + appstr + "';T=" + tt.ToString() + ";License='Trial'</Script>";
                return true;
            }
            else
            {
                Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);
                return false;
            }
		}
				
        protected string GetAppletValue()
        {
            VmApp app = GetApp();
            return app.ComputeAppletValue(Assembly.GetExecutingAssembly().GetName().Name);
        }
		
		protected String Msg
		{
			get
			{
				VmApp app=GetApp();
				return app.Msg;
			}
		}

        VmApp GetApp()
        {
            // The instance is created on the first call and stored in Application state so later
            // requests reuse it.
            if (Application[appstr] == null)
                Application[appstr] = new VmApp();
            return (VmApp)Application[appstr];
        }	
		
		
		/// <summary>
		/// Works with CheckTicksExpired by storing the current tick count in the hidden "hrs"
		/// field.
		/// </summary>
		protected void SetTicksHidden()
		{
			System.Web.UI.HtmlControls.HtmlInputHidden h1=(System.Web.UI.HtmlControls.HtmlInputHidden)FindControl("hrs");
            h1.Value = System.DateTime.Now.Ticks.ToString();				
		}
		
		protected bool CheckTicksExpired()
		{
			String msg=Msg;
			// The age is enforced only when Msg is empty: a page stamped more than 60 minutes ago
			// redirects to the trial page. long.Parse throws if "hrs" holds no number.
			if(msg.Length==0)
			{
                System.Web.UI.HtmlControls.HtmlInputHidden h1 = (System.Web.UI.HtmlControls.HtmlInputHidden)FindControl("hrs");
                long dd = long.Parse(h1.Value);
                long dn = System.DateTime.Now.Ticks;
                long dm = (dn - dd) / 10000 / 1000 / 60;
				if(dm>60)
				{
					Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
					return false;
				}				
			}
			return true;
		}
		
		#region 
		protected void plugin_list()
		{
			System.Web.UI.WebControls.DropDownList category_list=(System.Web.UI.WebControls.DropDownList)FindControl("category");
			String sql="select DISTINCT Category from VM_Plug ORDER BY Category";
			sql_2_dropdownlist(sql,"category");			

			System.Web.UI.WebControls.DropDownList plug_list=(System.Web.UI.WebControls.DropDownList)FindControl("plug");
			// The plug list is filled for the first category in the list, and the "sel"
			// placeholder is inserted at index 0 after filling.
			sql="select DISTINCT Name from VM_Plug where Category='"+category_list.Items[0].ToString().Replace("'","''")+"' ORDER BY Name";
			sql_2_dropdownlist(sql,"plug");
			plug_list.Items.Insert(0,get_hidden_value("sel"));
		}

		protected void plugin_list1_changed()
		{
			System.Web.UI.WebControls.DropDownList category_list=(System.Web.UI.WebControls.DropDownList)FindControl("category");
			System.Web.UI.WebControls.DropDownList plug_list=(System.Web.UI.WebControls.DropDownList)FindControl("plug");
			String str="select DISTINCT Name from VM_Plug where Category='"+category_list.SelectedValue.Replace("'","''")+"' ORDER BY Name";
			sql_2_dropdownlist(str,"plug");
			plug_list.Items.Insert(0,get_hidden_value("sel"));
		}
	#endregion
		
		/// <summary>
		/// Columns are found by offset from the end. Without the modify right, the last column and
		/// third from last are hidden; with it, the second from last is hidden. Fifth from last is
		/// group, seventh is visit, sixth is date and fourth is author. In forum mode only the last
		/// column is hidden, and only without the modify right.
		/// </summary>
		protected void hide_grid_column(System.Web.UI.WebControls.DataGrid grid)
		{				
			int column_count=grid.Columns.Count;
			if(!is_forum())
			{
				if(!may_modify())
				{
					grid.Columns[column_count-1].Visible=false;
					grid.Columns[column_count-3].Visible=false;
				}
				else				
					grid.Columns[column_count-2].Visible=false;
				
				if(!may_group())
					//hide group
					grid.Columns[column_count-5].Visible=false;

				if(get_hidden_value("visit")=="0")
				{
					//hide visit
					grid.Columns[column_count-7].Visible=false;
				}

				if(get_hidden_value("date")=="0")
				{
					//hide date
					grid.Columns[column_count-6].Visible=false;
				}

				if(get_hidden_value("author")=="0")
				{
					//hide author
					grid.Columns[column_count-4].Visible=false;				
				}
			}
			else
			{
				if(!may_modify())
					grid.Columns[column_count-1].Visible=false;
			}
		}
		
				
		protected String create_sql_0()
		{
			String keytxt=get_hidden_value("keytxt");
			String sql_left;
            if (!is_forum())
                sql_left = "select * from " + TableName() + " where " + basic_sql();
            else
                sql_left = "select * from " + TableName() + " where (Title<>'' AND Title Is NOT Null)";
			// A keytxt of "0" searches title, keyword and content from the hidden fields. Any
			// other value matches the keyword alone with Like, and "." selects rows whose Keyword
			// is empty or null.
			if(keytxt=="0")
			{
				String sTitle=get_hidden_value("hTitle");
				String sKeyword=get_hidden_value("hKeyword");
				String sContent=get_hidden_value("hContent");
				String title_dir_content=title_dir_content_sql(sTitle,sKeyword,sContent);				
				if(title_dir_content!="")
					sql_left+=" AND "+title_dir_content;
			}
			else
			{
				String sKeyword=System.Web.HttpUtility.HtmlDecode(get_hidden_value("hKeyword"));
				if(sKeyword==".")
					sql_left+=" AND (Keyword Like '' or Keyword Is Null)";
				else
					sql_left+=" AND Keyword Like'"+(sKeyword==null?null:sKeyword.Replace("'","''"))+"'";
			}
			return sql_left;
		}
    }
}
