/*
 * Item-inventory web pages built on a shared page base. On a first load, common0 runs a license
 * check held in one VmApp per application, then calls the virtual init_page that subclasses
 * override. data_common1 moves item fields between form controls and an XML record: CreateInfo
 * writes them and SetPage reads them back. Its subclasses fill that form for viewing, adding,
 * modifying or a permission-limited view. overview_data and lookup query a table filtered by a PID
 * value and an optional keyword, flatten each row's XML into a fixed-column DataTable and bind it
 * to a grid, while options stores a supplier department in a system record.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Security.Cryptography;

using IXRANEX;

namespace VmInventory 
{
	public class common0 : base1
	{
		/// <summary>
		/// Set once when the type is first used, so Lp reports minutes since then rather than since
		/// the current request began.
		/// </summary>
		private static System.DateTime	dt0 = System.DateTime.Now;
		private string appstr = "VM Inventory";
		
		/// <summary>
		/// A first load builds the page only after Lp accepts; postbacks skip the check and call
		/// step_inc.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack) 
			{
				// Lp has already issued a redirect when it returns false, so returning here keeps
				// init_page from running.
				if (!Lp()) return;
				init_page();
				step_copy();
			}
			else step_inc();
		}
		
		#region Initialization
		/// <summary>
		/// Empty hook that subclasses fill; it runs only on the first load and only after the
		/// license check passes.
		/// </summary>
		protected virtual void init_page() 
		{
		}
		#endregion
		
		/// <summary>
		/// Passes when Lp0 accepts this assembly; otherwise within_limit decides with the given
		/// number, e.g. 50 from OnAdd.
		/// </summary>
		protected bool MessageNum(int Num)
		{
			VmApp	ad = GetApp();
			if(ad.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)) return true;
			else return within_limit(Num);
		}
		
		protected bool Lp()
		{
			VmApp	ad = GetApp();
			if(ad.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
			{
				System.DateTime dt = System.DateTime.Now;
				// Ticks are 100 ns, so /10000 gives ms, /1000 seconds and /60 minutes:
				// 36,000,000,000 ticks (one hour) give 60.
				long min = (dt.Ticks - dt0.Ticks)/10000/1000/60;
				// A non-empty get_Msg value becomes the License string; an empty one marks a trial
				// and adds the module name and elapsed minutes.
				if(ad.get_Msg().Length>0)
					License = "<Script language=JavaScript>License='"+ad.get_Msg()+"'</Script>";
				else
					License = "<Script language=JavaScript>Module='"+appstr+"';T="+min+";License='Trial'</Script>";
				return true;
			}
			else
			{
				// The redirect stays inside this web application and passes appstr as the app
				// value.
				Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app="+appstr);
				return false;
			}
		}
		
		/// <summary>
		/// Creates the VmApp lazily and keeps it in Application state under appstr, so later
		/// requests and all pages share one instance.
		/// </summary>
		private VmApp GetApp()
		{
			if(Application[appstr]==null)
				Application[appstr] = new VmApp();
			return (VmApp)Application[appstr];
		}
	}

	/// <summary>
	/// Holds the assembly name and three 256-byte arrays filled from the system random generator;
	/// Lp and Lp0 accept only a name equal to AssemblyName and then defer to Loop2 or Loop0 with
	/// those arrays.
	/// </summary>
	public sealed class VmApp : VmObject
	{
		public string	AssemblyName;
		/// <summary>
		/// These arrays are static, so constructing another VmApp refills the same arrays that the
		/// existing instance passes on.
		/// </summary>
		static byte[]	b = new byte[256];
		static byte[]	p = new byte[256];
		static byte[]	q = new byte[256];
		static string	company = "";

		public VmApp() 
		{
			AssemblyName = "";
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			// Path of this assembly's DLL in the bin folder, handed to first together with the
			// three arrays.
			string	path = System.Web.HttpRuntime.BinDirectory + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll";

			RandomNumberGenerator	r = RandomNumberGenerator.Create();
			r.GetBytes(b);
			r.GetBytes(p);
			r.GetBytes(q);
			first(path, b, p, q);
			// Copied after first has run; get_Msg returns this static value.
			company = _company;
		}

		public bool Lp(string name)
		{
			// A name other than the one captured in the constructor fails without calling Loop2.
			if(AssemblyName.CompareTo(name)!=0)
				return false;
			else
				return Loop2(b, p, q);
		}

		public bool Lp0(string name)
		{
			if(AssemblyName.CompareTo(name)!=0)
				return false;
			else
				return Loop0(b, p, q);
		}
		
		public string get_Msg()
		{
			return company;
		}
	}
	
	/// <summary>
	/// Shared item-form logic: button handlers plus one mapping between controls and XML tags, used
	/// in both directions by CreateInfo and SetPage.
	/// </summary>
	public class data_common1 : common0
	{
		#region Button event
		protected void OnAdd(object sender, System.EventArgs e)
		{
			// A duplicate barcode is reported before the limit check, and the record is written
			// only when both checks pass.
			if(tag_value_existed(TableName(), "B_C", get_textbox("Barcode")))
				set_label("Msg", "The barcode is existed.");
			else if(!MessageNum(50))
				show_hidden_value_on_lable("max","Msg");
			else
			{
				// spl_nm holds the name that came with spl_id; if the user retyped the supplier
				// name, the stale id is cleared.
				if(get_textbox("SupplierName")!=get_hidden_value("spl_nm"))
					set_hidden_value("spl_id", "");

				on_add_with_pid(IVT_DATA, CreateInfo());
			}
		}
		
		/// <summary>
		/// Reloads the supplier row for spl_id and refreshes the id, the name and the textbox from
		/// it; a missing row clears the selection.
		/// </summary>
		protected void OnLookup(object sender, System.EventArgs e)
		{
			System.Data.DataRow	row_sp = null;
			string				tb_spl = get_tb_name0(IVT_OPTS, "S_P");
					
			row_sp = get_row(tb_spl, get_hidden_value("spl_id"));
			if(row_sp!=null)
			{
				XmlDocument	xml = get_xml_information(row_sp);
				set_hidden_value("spl_id", ((int)row_sp["ID"]).ToString());
				set_hidden_value("spl_nm", GetItem(xml, "N_M"));
				set_textbox("SupplierName", GetItem(xml, "N_M"));
			}
			else
			{
				set_hidden_value("spl_id", "");
				set_textbox("SupplierName", "");
			}		
		}
		
		/// <summary>
		/// Opens supplier details only while an id is set and the textbox still matches the name it
		/// was chosen with; otherwise shows the no-info page.
		/// </summary>
		public void OnSupplierDetail(object sender, System.EventArgs e)
		{
			if(get_hidden_value("spl_id")!="" && 
				get_hidden_value("spl_nm")==get_textbox("SupplierName"))
			{
				string	tb_nm = get_tb_name0(IVT_OPTS, "S_P");
				open_information_with_tb_pid_id(tb_nm, SPL_DATA, get_hidden_value("spl_id"));
			}
			else
				Response.Redirect("../../common/noinfo.htm");
		}
		
		protected void OnItemCategoryListChange(object sender, System.EventArgs e)
		{
			set_list_to_textbox("ItemCategoryList", "ItemCategory");
		}
		
		protected void OnTaxRateListChange(object sender, System.EventArgs e)
		{
			string	rate_text = get_dropdownlist("TaxRateList");
			// Drops the last character of the list text, e.g. "10%" becomes "10", which gives a
			// rate of 0.1.
			string	percent = rate_text.Substring(0, rate_text.Length-1);
			double	tx_rat = double.Parse(percent)/100.0;
			double	amt;
			double.TryParse(get_textbox("Price"), out amt);
			// Price is treated as tax-inclusive: 110 at 10% gives 0.1*110/1.1 = 10.00, and an
			// unparsable Price leaves amt at 0, giving 0.00.
			double	tx_amt = tx_rat*amt/(1.0+tx_rat);
			set_textbox("TaxAmount", tx_amt.ToString("F2"));
			list_to_first = "TaxRateList";
		}
		#endregion
		
		/// <summary>
		/// Writes every form field into the XML record under the same tags that SetPage reads back.
		/// </summary>
		protected override void CreateInfo(System.Xml.XmlDocument doc)
		{
			AddItem(doc, "B_C", get_textbox("Barcode"));
			AddItem(doc, "I_M", get_textbox("Item"));
			AddItem(doc, "I_C", get_textbox("ItemCategory"));
			AddItem(doc, "T_C", get_textbox("TaxCategory"));
			AddItem(doc, "P_C", get_textbox("Price"));
			AddItem(doc, "T_A", get_textbox("TaxAmount"));
			try 
			{
				// Stored Q_T of the infoid record plus the IncDec change: 20 and -3 give 17. If
				// any step throws, e.g. on non-numeric input, the Quantity textbox is saved as
				// typed.
				double	a = double.Parse(get_textbox("IncDec"));
				double	b = double.Parse(get_tag_value(get_hidden_value("infoid"), "Q_T"));
				AddItem(doc, "Q_T", (b+a).ToString("F0"));
			}
			catch(Exception)
			{
				AddItem(doc, "Q_T", get_textbox("Quantity"));
			}
			AddItem(doc, "A_L", get_textbox("Alert"));
			AddItem(doc, "S_P", get_textbox("SupplierPrice"));
			AddItem(doc, "S_N", get_textbox("SupplierName"));
			AddItem(doc, "O_I", get_textbox("OtherInfo"));
			// The supplier link is stored only while the textbox still shows the name the id was
			// looked up with.
			if(get_hidden_value("spl_id")!="" && get_hidden_value("spl_nm")==get_textbox("SupplierName"))
				AddItem(doc, "S_P_L", get_hidden_value("spl_id"));
			else
				AddItem(doc, "S_P_L", "");
		}
		
		/// <summary>
		/// Fills the form from a record; spl_nm gets the stored supplier name so later name checks
		/// compare against it.
		/// </summary>
		protected void SetPage(System.Xml.XmlDocument doc) 
		{
			set_textbox("Barcode", GetItem(doc, "B_C"));
			set_textbox("Item", GetItem(doc, "I_M"));
			set_textbox("ItemCategory", GetItem(doc, "I_C"));
			set_textbox("TaxCategory", GetItem(doc, "T_C"));
			set_textbox("Price", GetItem(doc, "P_C"));
			set_textbox("TaxAmount", GetItem(doc, "T_A"));
			set_textbox("Quantity", GetItem(doc, "Q_T"));
			set_textbox("Alert", GetItem(doc, "A_L"));
			set_textbox("SupplierPrice", GetItem(doc, "S_P"));
			set_textbox("SupplierName", GetItem(doc, "S_N"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
			set_hidden_value("spl_id", GetItem(doc, "S_P_L"));
			set_hidden_value("spl_nm", GetItem(doc, "S_N"));
		}
	}

	public class data_main : data_common1
	{
		#region Initialization
		protected override void init_page() 
		{
			// A TB parameter sends the request to limited1 with the same TB and ID instead of
			// showing the record here.
			string	tb_name = Request.QueryString["TB"];
			string	t_id = Request.QueryString["ID"];
			if(tb_name!=null)
				Response.Redirect("limited1.aspx?TB="+tb_name+"&ID="+t_id);
			else
			{
				System.Data.DataRow	dr = row;
				if(dr!=null)
				{
					// When the PWView check fails, the form is left unfilled.
					if(!match_pw(Request.QueryString["PW"], dr["PWView"]))
						return;
					main_title_directorytree = dr;
					
					XmlDocument	xml = get_xml_information(dr);
					SetPage(xml);
				}
			}
		}
		#endregion
	}
	
	public class data_add : data_common1
	{
		#region Initialization
		/// <summary>
		/// Prepares an empty add form with list options and numeric defaults; Add stays enabled
		/// only when may_post allows.
		/// </summary>
		protected override void init_page() 
		{
			init_title();			
			set_info_to_list(IVT_CTLS, "ItemCategoryList");
			set_info_to_list(IVT_TXLS, "TaxCategoryList");
			set_info_to_list(IVT_TXRT, "TaxRateList");
			set_textbox("Price", "0.00");
			set_textbox("TaxAmount", "0.00");			
			set_textbox("Quantity", "0");			
			set_textbox("Alert", "10");
			set_textbox("SupplierPrice", "0.00");			
			disable_button("SupplierDetail");
			disable_button("Modify");			
			if(!may_post())
				disable_button("Add");
		}
		#endregion
	}
	
	public class data_modify : data_common1
	{
		#region Initialization
		protected override void init_page() 
		{
			init_title();
			set_info_to_list(IVT_CTLS, "ItemCategoryList");
			set_info_to_list(IVT_TXLS, "TaxCategoryList");
			set_info_to_list(IVT_TXRT, "TaxRateList");
			
			System.Data.DataRow	dr = row;
			if(dr!=null)
			{
				if(!match_pw(Request.QueryString["PW"], dr["PWEdit"]))
					return;
				modify_title_directorytree = dr;
				infoid = dr;
				
				XmlDocument	xml = get_xml_information(dr);
				SetPage(xml);
				// IncDec starts at 0, so saving without touching it keeps the stored quantity.
				set_textbox("IncDec", "0");
			}
		}
		#endregion
		
		#region Button event
		protected virtual void OnModify1(object sender, System.EventArgs e)
		{
			// This overload also receives the edited record's id along with the barcode.
			if(tag_value_existed(TableName(), get_hidden_value("infoid"), "B_C", get_textbox("Barcode")))
				set_label("Msg", "The barcode is existed.");
			else
			{
				// Holding the monitor across on_modify makes saves that share the monitor object
				// run one at a time; finally releases it even when on_modify throws.
				System.Threading.Monitor.Enter(MonitorObject());
				try { on_modify(get_hidden_value("infoid"), CreateInfo()); }
				finally { System.Threading.Monitor.Exit(MonitorObject()); }
				// Refills the form from the stored row, so the shown quantity includes the applied
				// change and IncDec returns to 0.
				init_page();
			}
		}		
		#endregion
	}

	public class limited1 : data_common1
	{
		#region Initialization
		protected override void init_page() 
		{
			string	tb_name = Request.QueryString["TB"];
			string	t_id = Request.QueryString["ID"];
			// Reads the record from the table named by TB only when permission grants Limited1;
			// the Dept label shows the table name or the refusal.
			if(tb_name!=null)
				if(!permission(tb_name, "Limited1"))
					set_label("Dept", "No 'Limited 1' permission to access.");
				else
				{
					set_label("Dept", tb_name);

					System.Data.DataRow	dr = get_row(tb_name, t_id);
					if(dr!=null)					
					{
						if(!match_pw(Request.QueryString["PW"], dr["PWView"]))
							return;
						main_title_directorytree = dr;
						
						// Errors while reading or showing the XML are swallowed, leaving the form
						// with whatever had already been set.
						try 
						{
							XmlDocument	xml = get_xml_information(dr);
							SetPage(xml);
						}
						catch(Exception)
						{
						}
					}
				}
		}
		#endregion
	}

	/// <summary>
	/// List-page base; unlike common0, its first load runs no license check.
	/// </summary>
	public class overview_common1 : base1
	{
		#region Initialization
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack) {
				init_page();
				step_copy();
			}
			else step_inc();
		}

		protected void init_page()
		{
			// Item is the starting sort expression that BindData applies to the grid view.
			set_hidden_value("sort", "Item");
			set_label("BusinessName", get_information(SYS_0051, "B_N"));
			BindData();
		}

		/// <summary>
		/// Earliest DateTime among the rows GetWhere matches; with no rows it returns the current
		/// time. Seeding from row 0 keeps the current time out of the comparison, so rows dated
		/// later than now still give their own minimum.
		/// </summary>
		protected override System.DateTime get_first_date()
		{
			System.DateTime	dt0 = System.DateTime.Now;
			
			string	str = "select * from "+TableName()+" "+GetWhere();
			DataTable		dt = GetTable(str, GetCnn());
			if(dt.Rows.Count>0)
			{
				for(int i=0;i<dt.Rows.Count;i++)
				{
					System.DateTime dt1 = (System.DateTime)dt.Rows[i]["DateTime"];
					if(i==0)
						dt0 = dt1;
					if(dt1<dt0)
						dt0 = dt1;
				}
			}
			return dt0;
		}

		protected override void OnCommand(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{
		// Edit and View use the plugin variant when the row's pid is nonzero; View otherwise opens
		// the row's link if there is one, else the plain record; other commands do nothing.
		switch(e.CommandName) { 
		case "Edit":
			int	pid0 = get_pid(e);
			if(pid0!=0)
				grid_modify_information_with_plugin(e);
			else
				grid_modify_information(e); 
			break;

		case "View": 
			int	pid = get_pid(e);
			if(pid!=0)
				grid_open_information_with_plugin(e);
			else
			{
				string	url = grid_get_link(e);
				if(url.Length>0)
					grid_open_information_with_link(url, e);
				else
					grid_open_information(e);
			}
			break;
		}
		}
		#endregion
	}

	public class overview_data : overview_common1
	{
		/// <summary>
		/// Fixed, typed columns that the grid binds to, filled from each record's XML tags.
		/// </summary>
		private System.Data.DataTable TableFrame()
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("ID", System.Type.GetType("System.Int32") );	
			dt.Columns.Add("Barcode", System.Type.GetType("System.String") );	
			dt.Columns.Add("Item", System.Type.GetType("System.String") );	
			dt.Columns.Add("Category", System.Type.GetType("System.String") );	
			dt.Columns.Add("Price", System.Type.GetType("System.Double") );	
			dt.Columns.Add("SupplierPrice", System.Type.GetType("System.Double") );	
			dt.Columns.Add("Quantity", System.Type.GetType("System.Int32") );	
			dt.Columns.Add("TaxCategory", System.Type.GetType("System.String") );	
			dt.Columns.Add("TaxAmount", System.Type.GetType("System.Double") );	
			return dt;
		}

		/// <summary>
		/// Queries, flattens, sorts by the hidden sort value and binds; paging turns on only when
		/// rows exceed one page, e.g. 25 rows with PageSize 20.
		/// </summary>
		protected override void BindData() 
		{
			System.Data.DataTable dt = get_table("select * from "+TableName()+" "+ GetWhere());
			if(dt!=null)
			{
				System.Data.DataTable dt0 = bind_data(dt);
				if(dt0!=null)
				{
					DataGrid grid  = (DataGrid)FindControl("grid");
					dt0.DefaultView.Sort = get_hidden_value("sort");
					grid.AllowPaging = (dt0.Rows.Count>grid.PageSize)?true:false;
					grid.DataSource = dt0;
					HideEdit(grid);
					grid.DataBind();
				}
			}
		}

		/// <summary>
		/// Makes one grid row per stored row and shows their count in TotalRecords.
		/// </summary>
		private System.Data.DataTable bind_data(System.Data.DataTable dt)
		{
			long num = 0;
			System.Data.DataTable	frame = TableFrame();	
			for(int i=0;i<dt.Rows.Count;i++)
			{
				XmlDocument xml = get_xml_information(dt.Rows[i]);
				System.Data.DataRow	dr = frame.NewRow();
				dr["ID"]		= dt.Rows[i]["ID"];
				dr["Barcode"]	= GetItem(xml, "B_C");
				dr["Item"]		= GetItem(xml, "I_M");
				dr["Category"]	= GetItem(xml, "I_C");
				dr["Price"]		= GetItem(xml, "P_C");
				dr["SupplierPrice"]	= GetItem(xml, "S_P");
				dr["Quantity"]	= GetItem(xml, "Q_T");
				dr["TaxCategory"]	= GetItem(xml, "T_C");
				dr["TaxAmount"]	= GetItem(xml, "T_A");
				frame.Rows.Add(dr);
				num++;
			}
			set_label_value("TotalRecords", num.ToString());
			return frame;
		}

		protected override string GetWhere()
		{
			// Limits rows to PID equal to IVT_DATA; a non-empty keyword_sql result is appended
			// after AND.
			string	str = "where (PID="+IVT_DATA+")";
			string	key = keyword_sql(get_textbox("Keyword"));
			if(key!="")
				return str+" AND"+key;
			else
				return str;
		}
	}
	
	public class options: common0
	{
		#region Initialization
		protected override void init_page() 
		{
			// Shows the supplier department stored under S_P in the IVT_OPTS record; Submit is
			// disabled unless may_super holds.
			System.Data.DataRow	dr = get_row(IVT_OPTS);
			if(dr!=null)
			{
				XmlDocument	xml = get_xml_information(dr);
				set_textbox("Supplier", get_department_name(GetItem(xml, "S_P")));
			}
			if(!may_super())
			{
				Button	b = (Button)FindControl("Submit");
				b.Enabled = false;
			}
		}
		#endregion
		
		protected override void CreateInfo(System.Xml.XmlDocument doc)
		{
			AddItem(doc, "S_P", get_department_id(get_textbox("Supplier")).ToString());
		}
		
		protected void OnSubmit(object sender, System.EventArgs e)
		{
			int	supplier_id = get_department_id(get_textbox("Supplier"));
			// An id of 0 for the typed department is rejected with a message; any other id is
			// saved into the IVT_OPTS record.
			if(supplier_id==0)
				set_label("Msg", "Wrong department.");
			else
				on_modify_system(IVT_OPTS, CreateInfo());
		}
	}
	
	public class lookup: common0
	{		
		#region Initialization
		protected override void init_page() 
		{
			// The keyword comes from the query string, so the first grid is already filtered by
			// it.
			set_textbox("Keyword", Request.QueryString["keyword"]);
			BindData();
		}
		#endregion

		private System.Data.DataTable TableFrame()
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("ID", System.Type.GetType("System.Int32") );	
			dt.Columns.Add("Name", System.Type.GetType("System.String") );	
			dt.Columns.Add("Address", System.Type.GetType("System.String") );	
			return dt;
		}

		protected override void BindData() 
		{
			// Supplier table named through get_tb_name1 for IVT_OPTS and S_P, whereas OnLookup
			// uses get_tb_name0 for the same pair.
			string	tb_spl = get_tb_name1(IVT_OPTS, "S_P");
			System.Data.DataTable dt = get_table("select * from "+tb_spl+" "+ GetWhere());
			if(dt!=null)
			{
				System.Data.DataTable dt0 = bind_data(dt);
				if(dt0!=null)
				{
					DataGrid grid  = (DataGrid)FindControl("grid");
					grid.AllowPaging = (dt0.Rows.Count>grid.PageSize)?true:false;
					grid.DataSource = dt0;
					grid.DataBind();
				}
			}
		}

		private System.Data.DataTable bind_data(System.Data.DataTable dt)
		{
			System.Data.DataTable	frame = TableFrame();	
			for(int i=0;i<dt.Rows.Count;i++)
			{
				XmlDocument xml = get_xml_information(dt.Rows[i]);
				System.Data.DataRow	dr = frame.NewRow();
				dr["ID"]		= dt.Rows[i]["ID"];
				dr["Name"]		= GetItem(xml, "N_M");
				dr["Address"]	= GetItem(xml, "A_D");
				frame.Rows.Add(dr);
			}
			return frame;
		}

		protected override string GetWhere()
		{
			// Limits rows to supplier records with PID equal to SPL_DATA, plus the optional
			// keyword clause.
			string	str = "where (PID="+SPL_DATA+")";
			string	key = keyword_sql(get_textbox("Keyword"));
			if(key!="")
				return str+" AND"+key;
			else
				return str;
		}
	}
}
