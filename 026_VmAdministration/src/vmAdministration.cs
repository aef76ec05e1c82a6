/*
 * Web Forms pages over an OLE DB connection for three admin areas: departments, plug-ins and an
 * IO-services text block with its controller status. Each department row in VM_Department has its
 * own table, named by joining Category and Department with a space; add creates it, modify copies
 * and drops it when the name changes, and delete drops it. The grid pages send the row key in the
 * query string (AutoID or ID) to the modify pages, which parse it again on each submit. The
 * IO-services text is written by ioservices and parsed by iostatus, which matches each controller
 * line against controller lists kept in Application state.
 */
using System;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXRANEX;
using System.IO;

namespace VmAdministration 
{
	/******Department*******/
	public class department:base0
	{
    	/// <summary>
    	/// Loads every department row and sorts the view by the sort expression kept in the hidden
    	/// field, so the order survives postbacks.
    	/// </summary>
    	void BindData()
    	{
			OleDbConnection cnn=GetCnn();
			string dsql="select * from VM_Department";		
			DataTable dt=GetTable(dsql,cnn);
			dt.DefaultView.Sort=get_hidden_value("sort");
			
			DataGrid grid=(DataGrid)FindControl("grid");
			// Paging is turned on only when there are more rows than fit on one page; with 10 rows
			// and a PageSize of 10 the grid shows no pager.
			if(dt.Rows.Count > grid.PageSize) grid.AllowPaging = true;
			else grid.AllowPaging = false;
			grid.DataSource= dt;
			grid.DataBind();		
		}
		/// <summary>
		/// Sets the default sort to Category and binds only on the first request; later requests
		/// rebind from the event handlers.
		/// </summary>
		void Page_Load()
		{
    		if(!IsPostBack)
    		{
    			set_hidden_value("sort","Category");
    			BindData();
    		}
		}
		/// <summary>
		/// Modify passes the key in cell 0 to the edit page; Delete removes the row and its table
		/// in one transaction and then rebinds.
		/// </summary>
		protected void OnCommand(Object sender,DataGridCommandEventArgs e)
		{
			switch(e.CommandName)
			{
				case "Modify":
					Response.Redirect("modify.aspx?AutoID="+e.Item.Cells[0].Text);
				break;
				
				case "Delete":
					OleDbConnection cnn=GetCnn();
					cnn.Open();
					OleDbCommand cmd=cnn.CreateCommand();
					OleDbTransaction trans=cnn.BeginTransaction();
					cmd.Connection=cnn;
					cmd.Transaction=trans;
					try
					{
						cmd.CommandText="delete from VM_Department where AutoID=?";
						// OLE DB binds "?" placeholders by position, so parameters must be added
						// in the same order as the placeholders; the empty names are not used.
						cmd.Parameters.Add("",OleDbType.Integer).Value=int.Parse(e.Item.Cells[0].Text);
						cmd.ExecuteNonQuery();
						// Clears the bound key so the next statement, which has no placeholders,
						// is not sent with it.
						cmd.Parameters.Clear();
						// The table name is built from the text of cells 1 and 2 joined by a
						// space, so those cells must produce the same name add gave the table;
						// doubling "]" keeps the name inside the brackets.
						cmd.CommandText="DROP TABLE ["+(e.Item.Cells[1].Text+" "+e.Item.Cells[2].Text).Replace("]","]]")+"]";
						cmd.ExecuteNonQuery();				
						trans.Commit();
						// The one row of the last page is gone: show the page before it.
						DataGrid grid=(DataGrid)FindControl("grid");
						if(grid.CurrentPageIndex>0 && grid.Items.Count==1) grid.CurrentPageIndex--;
					}
					catch(Exception err)
					{
						// Rollback failures are ignored so the connection is still closed and the
						// grid is still rebound below.
						try{trans.Rollback();}catch(Exception err2){}
						((Label)FindControl("Msg")).Text="Error.";
					}
					cnn.Close();
					BindData();
				break;						
			}	
		}
		protected void OnSort(Object sender,DataGridSortCommandEventArgs e)
		{
			// A stored expression with no space holds no " DESC", so the new one is made
			// descending; otherwise it is ascending. Example: "Category" then a click on
			// Department gives "Department DESC", and a later click on Category gives "Category".
			string a=get_hidden_value("sort");
			string[] s=a.Split(new char[]{' '});
			int l=s.Length;
			string d=e.SortExpression;
			if(l == 1)d+=" DESC";
			set_hidden_value("sort",d);
			BindData();
		}
		public void ChangePage(Object sender,DataGridPageChangedEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");			
			grid.CurrentPageIndex = e.NewPageIndex; 
			BindData(); 
		}			
		public void Item_Bound(Object sender,DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have no delete button.
			if(e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Footer || e.Item.ItemType == ListItemType.Pager) return;			
			// The delete button is taken to be the first control in the last cell, which must be a
			// LinkButton or the cast throws.
			int cols=e.Item.Cells.Count;
			TableCell cell1=e.Item.Cells[cols-1];
			LinkButton btn=(LinkButton)(cell1.Controls[0]);
			// Returning false from confirm cancels the postback, so Delete runs only when the user
			// agrees.
			btn.Attributes.Add("onclick","javascript: return confirm('Warning!!! You will lose all information in this department! Are you sure you want to delete?')");
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{				
				// Only data rows get the hover colour; the previous colour is kept in a page-wide
				// script variable and restored on mouse out.
				e.Item.Attributes.Add("onmouseover","currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=currentcolor");
			}
		}
		public void OnAdd(Object s,EventArgs e){Response.Redirect("add.aspx");}		
	}

	public class department_add:base0
	{
		/// <summary>
		/// True when a department with the same name and category is already stored; the comparison
		/// is left to the database.
		/// </summary>
		bool Existed(string Department,string Category)
		{
			string dsql="select * from VM_Department Where [Department]=? AND Category=?";
			OleDbCommand cmd=new OleDbCommand(dsql,GetCnn());
			cmd.Parameters.Add("",OleDbType.VarWChar).Value=Department;
			cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category;
			return tb_existed(cmd);
		}
		/// <summary>
		/// Maps a checkbox to 1 or 0 for the integer columns.
		/// </summary>
		int Checked(string nm)
		{
			CheckBox c=(CheckBox)FindControl(nm);
			int a=0;
			if(c.Checked)a=1;
			return a;
		}	
		public void OnSubmit(Object s,EventArgs e)
		{
			string Department=get_textbox("Department");
			string Category=get_textbox("Category");
			// A duplicate name and category shows the message held in the hidden field "msg2" and
			// creates nothing.
			if(Existed(Department,Category))
			{
				set_label("Msg",get_hidden_value("msg2"));
			}
			else
			{
				/*add database*/
				OleDbConnection cnn=GetCnn();			
				cnn.Open();
				OleDbCommand cmd=cnn.CreateCommand();
				OleDbTransaction trans=cnn.BeginTransaction();
				cmd.Connection=cnn;
				cmd.Transaction=trans;
				try
				{
					// The Forum box fills Type, and the protect boxes fill IndividualProtect and
					// GroupProtect.
					cmd.CommandText="insert into VM_Department([Department], Category, Type, IndividualProtect, GroupProtect) values(?,?,?,?,?)";
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Department;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category;					
					cmd.Parameters.Add("",OleDbType.Integer).Value=Checked("Forum");
					cmd.Parameters.Add("",OleDbType.Integer).Value=Checked("Individual");
					cmd.Parameters.Add("",OleDbType.Integer).Value=Checked("Group");	
					cmd.ExecuteNonQuery();	
					cmd.Parameters.Clear();
					// Category comes first here, so a department "Sales" in category "East" gets
					// the table "East Sales".
					string tableName=(Category+" "+Department).Replace("]","]]");
					// Without Forum the table gets link, password and ID columns; with Forum it
					// gets a Reply count instead.
					if(Checked("Forum") == 0)
					{
						cmd.CommandText="CREATE TABLE ["+tableName+"]"+
						"(ID INT IDENTITY(1,1) PRIMARY KEY,"+
						" [DateTime] Datetime,"+
						" Author nvarchar(50),"+
						" Title nvarchar(255),"+
						" Keyword nvarchar(255),"+
						" Link nvarchar(255),"+
						" Information ntext,"+
						" DT1 Datetime,"+
						" Visit INT,"+
						"PWView nvarchar(50),"+
						"PWEdit nvarchar(50),"+
						"GID INT,"+
						"PID INT,"+
						"SID INT,"+
						"[Group] nvarchar(50))";					
						cmd.ExecuteNonQuery();		
					}
					else
					{
						cmd.CommandText="CREATE TABLE ["+tableName+"]"+
						"(ID INT IDENTITY(1,1) PRIMARY KEY,"+
						" [DateTime] Datetime,"+
						" Author nvarchar(50),"+
						" Title nvarchar(255),"+
						" Information ntext,"+
						" Visit INT,"+
						" Reply INT)";					
						cmd.ExecuteNonQuery();
					}	
					// The insert and the CREATE TABLE commit together; if either throws, the catch
					// rolls back and shows the exception text.
					trans.Commit();				
					set_label("Msg",get_hidden_value("msg1"));
				}
				catch(Exception e1)
				{
					try{trans.Rollback();}catch(Exception e2){}
					set_label("Msg",e1.Message);
				}
				cnn.Close();
			}
		}
		public void OnReturn(Object s,EventArgs e){Response.Redirect("department.aspx");}
		
	}
	
	public class department_modify:base0
	{
		void Page_Load()
		{
			if(!IsPostBack)
			{
				int autoId;
				// A missing or non-numeric AutoID leaves autoId at 0, so the concatenated query
				// holds only digits.
				int.TryParse(Request.QueryString["AutoID"],out autoId);
				OleDbConnection cnn=GetCnn();
				DataTable dt=GetTable("select * from VM_Department Where AutoID="+
				autoId,cnn);
				if(dt.Rows.Count >0)
				{						
					TextBox t1=(TextBox)FindControl("Department");
					t1.Text=(string)dt.Rows[0]["Department"];
					TextBox t3=(TextBox)FindControl("Category");
					t3.Text=(string)dt.Rows[0]["Category"];
					// These casts need non-null integer columns, and the string casts above need
					// non-null text.
					int k1=(int)dt.Rows[0]["IndividualProtect"];
					int k2=(int)dt.Rows[0]["GroupProtect"];
					CheckBox c1=(CheckBox)FindControl("Individual");
					if(k1 !=0)c1.Checked=true;
					CheckBox c2=(CheckBox)FindControl("Group");
					if(k2 !=0)c2.Checked=true;
				}	
			}
		}
		public void OnSubmit(Object s,EventArgs e)
		{
			int autoId;
			// The key is read from the query string again because this handler runs on a postback
			// that keeps the same URL.
			int.TryParse(Request.QueryString["AutoID"],out autoId);
			string AutoID=autoId.ToString();
			TextBox Department=(TextBox)FindControl("Department");
			TextBox Category=(TextBox)FindControl("Category");			
			Label Result=(Label)FindControl("Msg");
			CheckBox individual=(CheckBox)FindControl("Individual");
			string ind="0";
			if(individual.Checked)ind="1";
			CheckBox group=(CheckBox)FindControl("Group");
			string gro="0";
			if(group.Checked)gro="1";	
			
			// The AutoID<> condition leaves the row being edited out, so saving unchanged names is
			// not reported as a duplicate.
			string dsql="select * from VM_Department Where [Department]=? AND [Category]=? AND AutoID<>"+AutoID;
			OleDbCommand existCmd=new OleDbCommand(dsql,GetCnn());
			existCmd.Parameters.Add("",OleDbType.VarWChar).Value=Department.Text;
			existCmd.Parameters.Add("",OleDbType.VarWChar).Value=Category.Text;
			if(tb_existed(existCmd))
			{
				Result.Text="The department is existed in the database.";
			}
			else
			{
				OleDbConnection cnn=GetCnn();
				// The old names are read before the update so the current table can be found by
				// its stored name.
				string strCategory=(string)get_db_object("select [Category] from VM_Department where AutoID="+AutoID,cnn);
				string strDepartment=(string)get_db_object("select [Department] from VM_Department where AutoID="+AutoID,cnn);
				string strNameT=strCategory+" "+strDepartment;
				cnn.Open();
				OleDbCommand cmd=cnn.CreateCommand();
				OleDbTransaction trans=cnn.BeginTransaction();
				cmd.Connection=cnn;
				cmd.Transaction=trans;
				try
				{
					string strNameN=Category.Text+" "+Department.Text;
					// A new table is needed only when the combined name changes. Example: category
					// "East" renamed to "West" for "Sales" copies "East Sales" into "West Sales"
					// and drops "East Sales".
					if(strNameN != strNameT)
					{
						cmd.CommandText="Update VM_Department Set [Department]=?,Category=?,[IndividualProtect]="+ind+",[GroupProtect]="+gro+" Where AutoID="+AutoID;
						cmd.Parameters.Add("",OleDbType.VarWChar).Value=Department.Text;
						cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category.Text;
						cmd.ExecuteNonQuery();	
						cmd.Parameters.Clear();
						// SELECT INTO creates the new table and copies all rows; the old one is
						// dropped only after the copy succeeds.
						cmd.CommandText="SELECT * INTO ["+strNameN.Replace("]","]]")+"] FROM ["+strNameT.Replace("]","]]")+"]";
						cmd.ExecuteNonQuery();	
						cmd.CommandText="DROP TABLE ["+strNameT.Replace("]","]]")+"]";
						cmd.ExecuteNonQuery();	
					}
					// Runs whether or not the name changed, so the protect flags are always saved;
					// the parameters were cleared above, so Category and Department bind in this
					// order.
					cmd.CommandText="Update VM_Department Set [Category]=?,[Department]=?,[IndividualProtect]="+ind+",[GroupProtect]="+gro+" Where AutoID="+AutoID;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category.Text;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Department.Text;
					cmd.ExecuteNonQuery();
					trans.Commit();				
					Result.Text="Successfully modified.";
				}
				catch(Exception e1)
				{
					try{trans.Rollback();}catch(Exception e2){}
					Result.Text="Error.";
				}
				cnn.Close();
			}
		}
		public void OnReturn(Object s,EventArgs e){Response.Redirect("department.aspx");}
	}


	/******Network Disk Plug-ins*******/
	public class plug_grid:base0
	{
    	/// <summary>
    	/// Lists all plug-ins, always sorted by Name.
    	/// </summary>
    	void BindData()
    	{
			OleDbConnection cnn=GetCnn();
			string dsql="select * from VM_Plug";		
			DataTable dt=GetTable(dsql,cnn);						
			DataGrid grid=(DataGrid)FindControl("grid");
			dt.DefaultView.Sort="Name";			
			if(dt.Rows.Count > grid.PageSize) grid.AllowPaging = true;
			else grid.AllowPaging = false;
			grid.DataSource= dt;
			grid.DataBind();		
		}
		void Page_Load()
		{
    		// Binds on every request, postbacks included, before the event handlers run.
    		BindData();
		}
		public void OnCommand(Object sender,DataGridCommandEventArgs e)	
		{
			switch(e.CommandName)
			{
				case "Modify":
					Response.Redirect("modify.aspx?ID="+e.Item.Cells[0].Text);
				break;
				
				case "Delete":
					OleDbConnection cnn=GetCnn();
					cnn.Open();
					OleDbCommand cmd=cnn.CreateCommand();
					OleDbTransaction trans=cnn.BeginTransaction();
					cmd.Connection=cnn;
					cmd.Transaction=trans;
					try
					{
						cmd.CommandText="delete from VM_Plug where ID=?";
						cmd.Parameters.Add("",OleDbType.Integer).Value=int.Parse(e.Item.Cells[0].Text);
						cmd.ExecuteNonQuery();					
						trans.Commit();
						// The one row of the last page is gone: show the page before it.
						DataGrid grid=(DataGrid)FindControl("grid");
						if(grid.CurrentPageIndex>0 && grid.Items.Count==1) grid.CurrentPageIndex--;
					}
					catch(Exception err)
					{
						try{trans.Rollback();}catch(Exception err2){}
					}
					cnn.Close();
					BindData();
				break;						
			}	
		}
		public void ChangePage(Object sender,DataGridPageChangedEventArgs e)
		{
			DataGrid grid=(DataGrid)FindControl("grid");			
			grid.CurrentPageIndex = e.NewPageIndex; 
			BindData(); 
		}			
		public void Item_Bound(Object sender,DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have no delete button to wire up.
			if(e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Footer || e.Item.ItemType == ListItemType.Pager) return;			
			int cols=e.Item.Cells.Count;
			TableCell cell1=e.Item.Cells[cols-1];
			LinkButton btn=(LinkButton)(cell1.Controls[0]);
			btn.Attributes.Add("onclick","javascript: return confirm('Warning!!! Are you sure you want to delete?')");
		}
		public void OnAdd(Object s,EventArgs e){Response.Redirect("add.aspx");}		
	}

	public class plug_add:base0
	{
		public void OnSubmit(Object s,EventArgs e)
		{
			TextBox Name=(TextBox)FindControl("Name");
			TextBox Category=(TextBox)FindControl("Category");
			TextBox Link=(TextBox)FindControl("Link");
			Label Result=(Label)FindControl("Msg");
			string dsql="select * from VM_Plug Where Name=?";
			OleDbCommand existCmd=new OleDbCommand(dsql,GetCnn());
			existCmd.Parameters.Add("",OleDbType.VarWChar).Value=Name.Text;
			// The name must be unique; the insert runs only when no plug-in already has it.
			if(!tb_existed(existCmd))
			{
				OleDbConnection cnn=GetCnn();
				cnn.Open();
				OleDbCommand cmd=cnn.CreateCommand();
				OleDbTransaction trans=cnn.BeginTransaction();
				cmd.Connection=cnn;
				cmd.Transaction=trans;
				try
				{
					cmd.CommandText="insert into VM_Plug(Name, Category, Link) values(?,?,?)";
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Name.Text;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category.Text;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Link.Text;
					cmd.ExecuteNonQuery();					
					trans.Commit();				
					Result.Text="Successfully to add the new plug-in.";
				}
				catch(Exception e1)
				{
					try{trans.Rollback();}catch(Exception e2){}
					Result.Text="Error.";
				}
				cnn.Close();
			}
			else
				Result.Text="existed.";
		}
		public void OnReturn(Object s,EventArgs e){Response.Redirect("grid.aspx");}

	}
	
	public class plug_modify:base0
	{
		void Page_Load()
		{
			if(!IsPostBack)
			{
				int id;
				// A missing or bad ID becomes 0, which finds no row and leaves the form empty.
				int.TryParse(Request.QueryString["ID"],out id);
				OleDbConnection cnn=GetCnn();
				DataTable dt=GetTable("select * from VM_Plug Where ID="+
				id,cnn);
				if(dt.Rows.Count >0)
				{
					TextBox t1=(TextBox)FindControl("Category");
					t1.Text=(string)dt.Rows[0]["Category"];
					TextBox t2=(TextBox)FindControl("Name");
					t2.Text=(string)dt.Rows[0]["Name"];
					TextBox t3=(TextBox)FindControl("Link");
					t3.Text=(string)dt.Rows[0]["Link"];
				}	
			}
		}
		public void OnSubmit(Object s,EventArgs e)
		{
			int id;
			int.TryParse(Request.QueryString["ID"],out id);
			string ID=id.ToString();
			TextBox Category=(TextBox)FindControl("Category");
			TextBox Name=(TextBox)FindControl("Name");
			TextBox Link=(TextBox)FindControl("Link");
			Label Result=(Label)FindControl("Msg");
			OleDbConnection cnn=GetCnn();
			// The check leaves out the plug-in being edited, so only another plug-in with the same
			// name blocks the update.
			OleDbCommand existCmd=new OleDbCommand("select * from VM_Plug Where Name=? AND ID<>"+ID,cnn);
			existCmd.Parameters.Add("",OleDbType.VarWChar).Value=Name.Text;
			if(tb_existed(existCmd))
			{
				Result.Text="The plug-in group is existed.";
			}
			else
			{
				cnn.Open();
				OleDbCommand cmd=cnn.CreateCommand();
				OleDbTransaction trans=cnn.BeginTransaction();
				cmd.Connection=cnn;
				cmd.Transaction=trans;
				try
				{
					cmd.CommandText="Update VM_Plug Set Category=?, Name=?, Link=? Where ID="+ID;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Category.Text;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Name.Text;
					cmd.Parameters.Add("",OleDbType.VarWChar).Value=Link.Text;
					cmd.ExecuteNonQuery();
					trans.Commit();				
					Result.Text="Successfully modified.";
				}
				catch(Exception e1)
				{
					try{trans.Rollback();}catch(Exception e2){}
					Result.Text="Error.";
				}
				cnn.Close();
			}
		}
		public void OnReturn(Object s,EventArgs e){Response.Redirect("grid.aspx");}
	}
	
	/*IO Services*/
	public class ioservices:base0
	{
		/// <summary>
		/// The first request fills the text box; a postback calls step_inc instead of page_init and
		/// step_copy.
		/// </summary>
		void Page_Load()
		{			
   			if(!IsPostBack)
   			{
    			page_init();    			
    			step_copy();
   			}
   			else
   			{
   				step_inc();
   			}   			   
		}
		public void OnModify(Object s,EventArgs e)
		{
			OleDbConnection cnn=GetCnn();
			// The text is stored HTML-encoded in the single row with ID 1, and page_init decodes
			// it for editing.
			OleDbCommand cmd=new OleDbCommand("update VM_IOServices set Information=? where ID=1",cnn);
			cmd.Parameters.Add("",OleDbType.BSTR).Value=HttpUtility.HtmlEncode(
			get_textbox("Information"));
			cnn.Open();
			cmd.ExecuteNonQuery();
			cnn.Close();
			set_label("Msg",get_hidden_value("mod"));
			// Creates and then deletes log.txt in the application's bin folder before the app
			// domain is unloaded.
			string path=HttpRuntime.AppDomainAppPath+"bin/log.txt";
			StreamWriter sw=new StreamWriter(path);
			sw.Close();
			File.Delete(path);
			// The unload is delayed one second on a pool thread so the current response can
			// finish; the next request starts the application again and rebuilds its Application
			// state.
			System.Threading.ThreadPool.QueueUserWorkItem(o=>{System.Threading.Thread.Sleep(1000);HttpRuntime.UnloadAppDomain();});
		}	
		
		
		public void page_init()
		{
			OleDbConnection cnn=GetCnn();
			Object ss=get_db_object("select Information from VM_IOServices where ID=1",cnn);
			string s="";
			// A stored value that is not a string leaves the text empty instead of throwing.
			try
			{
				s=(string)ss;
			}
			catch(Exception e)
			{}
					
			set_textbox("Information",HttpUtility.HtmlDecode(s));		
		}
	}
	
	/*IO Status*/
	public class iostatus:base0
	{
		void Page_Load()
		{
			DataTable dt=TableFrame();
			string info=(string)get_db_object("select Information from VM_IOServices where ID=1",GetCnn());
			info=info.Replace("\n","\r");
			info=info.Replace("\r\r","\r");			
			string[] lines=info.Split(new char[]{'\r'});
			// The first line, trimmed, is shown as the server port; controller lines start at
			// index 1.
			string l=lines[0];
			l=l.TrimEnd();
			l=l.TrimStart();			
			int i1=0;
			// Lines of ten characters or fewer, such as blank ones left by the split, are skipped.
			for(int i=1;i<lines.Length;i++)			
			if(lines[i].Length>10)
			{
				DataRow dr=dt.NewRow();
				dr["ControllerName"]=GetItem(lines[i],0);
				dr["IP"]=GetItem(lines[i],1);
				dr["Port"]=GetItem(lines[i],2);
				dr["Relink"]=GetItem(lines[i],3);
				dr["DataCH"]="Off";
				dr["AlarmCH"]="Off";
				// A channel shows On only when the controller list in Application state has this
				// IP as connected.
				if(controller_data_ch_on((string)dr["IP"]))
					dr["DataCH"]="On";
				if(controller_alarm_ch_on((string)dr["IP"]))
					dr["AlarmCH"]="On";
				dt.Rows.Add(dr);
				i1++;
			}		
			DataGrid dg=(DataGrid)FindControl("grid");
        	dg.DataSource=dt;
        	dg.DataBind();  
        	set_label("ServerPort",l);
		}
		bool controller_data_ch_on(string ip)
		{
			// With no list in Application, or no connected entry for this IP, the channel is
			// reported as off.
			VmIOServices.vmTcpControllers controllers=(VmIOServices.vmTcpControllers)Application["VM_Controllers_Data"];
			if(controllers != null)
			{  
				for(int i=0;i<controllers.Num;i++)
				{				
					if(ip == controllers.ip[i] && controllers.cnn[i] == 1)
					{
						return true;
					}
				}
			}		
			return false;
		}
		
		bool controller_alarm_ch_on(string ip)
		{
			VmIOServices.vmTcpControllers controllers=(VmIOServices.vmTcpControllers)Application["VM_Controllers_Alarm"];
			if(controllers != null)
			{  
				for(int i=0;i<controllers.Num;i++)
				{				
					if(ip == controllers.ip[i] && controllers.cnn[i] == 1)
					{
						return true;
					}
				}
			}		
			return false;
		}
		
		string GetItem(string line,int index)
		{
			string[] arline=line.Split(new char[]{';'});			
			if(arline.Length < 3 || index >= arline.Length)
			{
				return "0";
			}
			string cur=arline[index];
			cur=cur.TrimEnd();
			cur=cur.TrimStart();
			return cur;
		}
		/// <summary>
		/// Builds the empty string columns the status grid binds to; the column names must match
		/// the keys used in Page_Load.
		/// </summary>
		DataTable TableFrame()
		{			
			DataTable dt=new DataTable();			
			dt.Columns.Add("ControllerName",Type.GetType("System.String"));
			dt.Columns.Add("IP",Type.GetType("System.String"));
			dt.Columns.Add("Port",Type.GetType("System.String"));
			dt.Columns.Add("Relink",Type.GetType("System.String"));
			dt.Columns.Add("DataCH",Type.GetType("System.String"));
			dt.Columns.Add("AlarmCH",Type.GetType("System.String"));
			dt.Columns.Add("Online",Type.GetType("System.String"));
			return dt;
		}
	}
}
