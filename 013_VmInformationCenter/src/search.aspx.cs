/*
 * Search and listing page. The first load checks the license, reads the user options for page size
 * and column visibility, seeds the hidden search fields from the Keyword or Content query value,
 * sets the sort to "DateTime DESC" and binds. State between postbacks lives in hidden fields
 * (hTitle, hKeyword, hContent, keytxt, sort, visit, author, date), which create_sql_0 and
 * hide_grid_column read whenever BindData rebuilds the grid. Grid commands open, modify, delete or
 * filter by directory, and use plugin pages when a row has a plugin id.
 */
using System;

namespace VmInformationCenter
{	
	public class search : common0
	{
		void Page_Load() 
		{
			if(!IsPostBack)
			{
                if (!EnsureLicensed())  return;
				init_page();
			}
		}
		
		void init_page()
		{
            // TableName is called only to test it: if it throws, the page stays uninitialised.
            try
            {
                String tableName = TableName();
            }
            catch (System.Exception)
            {
                return;
            }
			
			//---check user right first
			if (!may_post())
				disable_button("Add");		
			
			//---initialize pagesize
            int pagesize = 0;
            try
            {
                // A missing or non-numeric P_S option leaves pagesize at 0, so the grid keeps its
                // default.
                pagesize = int.Parse(get_user_options_item("P_S"));
            }
            catch (System.Exception) { }

			if(pagesize!=0)	set_grid_pagesize("grid",pagesize);			
							
			//---initialize column visiblity
			set_hidden_value("visit",get_user_options_item("V_S"));
			set_hidden_value("author",get_user_options_item("A_U"));
			set_hidden_value("date",get_user_options_item("D_E"));		

			//--whether can search
			String search_with_keyword=System.Web.HttpContext.Current.Request.QueryString["Keyword"];
			String search_with_content=System.Web.HttpContext.Current.Request.QueryString["Content"];
			// A Keyword query value takes precedence over Content and switches to exact keyword
			// matching (keytxt 1). Content alone, HTML-encoded, feeds the content search.
			if((search_with_keyword==null)&&(search_with_content==null))
			{
				SetSearch("","","");
				set_hidden_value("keytxt","0");
			}
			else if(search_with_keyword==null)
			{
				SetSearch("","",System.Web.HttpUtility.HtmlEncode(search_with_content));
				set_hidden_value("keytxt","0");
			}
			else
			{
				SetSearch("",search_with_keyword,"");			
				set_hidden_value("keytxt","1");
			}
			
			//---initialize sort
			set_hidden_value("sort","DateTime DESC");

			//---grid DataBind
			BindData();
		}	

		#region		 	
		void BindData() 
		{ 
			//select items and bind it to the database
			String create_sql=create_sql_0();
			// The whole result is loaded and sorted in memory through DefaultView, and the grid
			// pages it.
			System.Data.DataTable   dt = get_table(create_sql);

			int nRowCount=0;
			if(dt!=null)
			{
				nRowCount=dt.Rows.Count;
				System.Web.UI.WebControls.DataGrid dg = (System.Web.UI.WebControls.DataGrid)FindControl("grid");
				dt.DefaultView.Sort=get_hidden_value("sort");
				// Paging is enabled only when the rows exceed one page; for example, 25 rows with
				// PageSize 20 turn it on.
				dg.AllowPaging=(dt.Rows.Count>dg.PageSize?true:false);
			
				dg.DataSource = dt;
			
				//change column visiblity
				
				hide_grid_column(dg);
				
				dg.DataBind();
			}
			// Total shows 0 when get_table returns null.
			set_label_value("Total",nRowCount.ToString());
		}
		
		public void OnSort(Object sender, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			String str_sort=get_hidden_value("sort");
			String new_sort="Title";
			// Sort toggles. Clicking the column currently sorted ascending switches it to DESC;
			// any other state gives ascending. For example, "Title" becomes "Title DESC", then
			// "Title" again. An unlisted expression gives "Title".
			String[] str=str_sort.Split(new char[]{';'});
			int num=str.Length;
			switch (e.SortExpression)
			{
				case "Title":
                    if (num == 1 && str[0] == "Title") new_sort = "Title DESC"; else new_sort = "Title";
					break;
				case "Author":
                    if (num == 1 && str[0] == "Author") new_sort = "Author DESC"; else new_sort = "Author";
                    break;					
				case "DateTime":
                    if (num == 1 && str[0] == "DateTime") new_sort = "DateTime DESC"; else new_sort = "DateTime";
                    break;
                case "Visit":
                    if (num == 1 && str[0] == "Visit") new_sort = "Visit DESC"; else new_sort = "Visit";
                    break;
			}
			set_hidden_value("sort",new_sort);
			BindData();
		}
		
		public void ChangePage(Object sender, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Get the DataGrid control...
			System.Web.UI.WebControls.DataGrid dg = (System.Web.UI.WebControls.DataGrid )FindControl("grid");
			// Set the current page...
			dg.CurrentPageIndex = e.NewPageIndex;
			// and Rebind the data..
			BindData();
		}
		public void OnCommand(Object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// For Delete with a plugin id, the code first looks for a delete.aspx under the
			// plugin's path and redirects there with the ID from cell 0. Only when none exists is
			// the information deleted here and the grid rebound.
			int pid=get_pid(e);
			switch(e.CommandName)
			{
				case "Delete":					
					if(pid!=0)
					{
						Object path=get_db_object("select Path from VM_Plugin where ID="+pid.ToString(),GetCnn());
						if(path!=null)
						{
							String str=(String)path;
							String delete_path=virtual_path(str,"delete.aspx");
							System.IO.FileInfo tfile=new System.IO.FileInfo(Request.MapPath(delete_path));			
							if (tfile.Exists)
							{
								Response.Redirect(delete_path+"?ID="+e.Item.Cells[0].Text);
								return;
							}
						}
					}					
					delete_information(e);
					BindData();
					break;
				case "View":
					grid_open_information(e);
					break;
				case "Modify":
					if(pid!=0)					
						grid_modify_information_with_plugin(e);
					else
						grid_modify_information(e);
					break;
				// Open counts a visit first. Outside forum mode it prefers the plugin page, then a
				// stored link, then the built-in viewer. Forum mode goes to open2.aspx.
				case "Open":
					visit_increase(e);
					if(!is_forum())
					{
						if(pid!=0)					
							grid_open_information_with_plugin(e);						
						else
						{
							String link=grid_get_link(e);
							if(link.Length>0)
								grid_open_information_with_link(link,e);
							else
								grid_open_information(e);
						}
					}
					else
						Response.Redirect("open2.aspx?ID="+e.Item.Cells[0].Text);
					break;
				case "Directory":
					// The directory link text in cell 2 becomes the keyword filter, and the grid
					// returns to page 0 so the filtered rows start on their first page.
					set_hidden_value("hKeyword",((System.Web.UI.WebControls.LinkButton)e.Item.Cells[2].Controls[0]).Text);
					set_grid_page("grid",0);
					BindData();
					break;
			}
		}
		
		public void Item_Bound(Object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have no delete button, so they are skipped.
			if( e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Header || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Footer || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Pager ) return;

			int column_count=e.Item.Cells.Count;
			// The last cell holds the delete LinkButton, and the confirm dialog showing the hidden
			// "del" text must be accepted before the postback happens.
			System.Web.UI.WebControls.TableCell    cell = e.Item.Cells[column_count-1];
			System.Web.UI.WebControls.LinkButton			linkbutton=(System.Web.UI.WebControls.LinkButton)cell.Controls[0];
			linkbutton.Attributes.Add("onclick","javascript: return confirm('"+get_hidden_value("del")+"')");

			if(e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
			{
				e.Item.Attributes.Add("onmouseover","currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=currentcolor");	
			}
		}
		
		public void OnGo(Object s, System.EventArgs e)
		{
			set_hidden_value("keytxt","0");
			// Quotes are doubled before HTML encoding, and the results are stored in the hidden
			// fields that create_sql_0 reads.
			SetSearch(System.Web.HttpUtility.HtmlEncode(get_textbox("Title").Replace("'","''")),System.Web.HttpUtility.HtmlEncode(get_textbox("Keyword").Replace("'","''")),System.Web.HttpUtility.HtmlEncode(get_textbox("Content").Replace("'","''")));		
			set_grid_page("grid",0);
			BindData();
		}
		public void OnRefresh(Object s, System.EventArgs e)
		{
			BindData();
		}
		void SetSearch(String sTitle,String sKeyword,String sContent)
		{
			set_hidden_value("hTitle",sTitle);
			set_hidden_value("hKeyword",sKeyword);
			set_hidden_value("hContent",sContent);
		}
		
		public void OnAdd(Object s, System.EventArgs e)
		{
			if(!is_forum())
				Response.Redirect("../add/add1.aspx");
			else
				Response.Redirect("../add/add2.aspx");
		}
		public void OnDir(Object s, System.EventArgs e)
		{
			if(!is_forum())
				Response.Redirect("dir1.aspx");
			else
				Response.Redirect("dir2.aspx");
		}
		#endregion
	}
}
