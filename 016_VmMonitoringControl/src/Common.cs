/*
 * Base pages and settings pages for a monitoring-and-control web module. The shared base runs a
 * license check through an application-wide VmApp on each first load, then calls a per-page init
 * hook, and also supplies helpers that merge timestamped readings into a grid. Each page family
 * (realtime data, realtime trend, historical data, historical trend) saves its settings as a small
 * XML document. Its add page builds that document from textboxes, and its modify page loads it
 * back into them. View pages parse the stored I/O text into semicolon-separated lines, bind a grid
 * or label, and emit JavaScript globals for client-side script.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Xml;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.HtmlControls ;
using System.Reflection;
using System.Security.Cryptography;

using IXRANEX;

namespace VmMonitoringControl
{
    //-----------------------------------------------------
    // common0
    //-----------------------------------------------------
    public class common0:base1
    {
		/// <summary>
		/// Static, so it is set once when common0's static fields are first initialized and is
		/// shared by every page; Lp reports minutes elapsed since this moment.
		/// </summary>
		static DateTime dt0=DateTime.Now;

		/// <summary>
		/// Copies the base's MAC_INFO; historical_data_main passes it to get_information to read
		/// the business name.
		/// </summary>
		protected int SYS_INFO=MAC_INFO;

		/// <summary>
		/// Used as the Application-state key for the shared VmApp, as the module name in the trial
		/// script, and as the app query value on the trial redirect.
		/// </summary>
		string appstr="Vm Monitoring and Control";

		/// <summary>
		/// Order matters: on a first request the license check must pass before init_page binds
		/// data or prepares the form, and step_copy runs only after init. Postbacks skip both the
		/// check and init and call only step_inc.
		/// </summary>
		void Page_Load()
		{
			if(!IsPostBack)
			{
				if(!Lp()) return;
		
                init_page();

				step_copy();
			}
			else step_inc();
		}

		/// <summary>
		/// No-op by default; subclasses override it to bind data or set up the add and modify
		/// forms, and it runs only on non-postback requests that passed Lp.
		/// </summary>
		protected virtual void init_page() {}

        /// <summary>
        /// Returns true at once when VmApp.Lp0 accepts this assembly's name; otherwise the result
        /// comes from the base's within_limit(Num). Every add handler below passes 100 and refuses
        /// to save on false.
        /// </summary>
        protected bool MessageNum(int Num)
        {
			VmApp objApp = GetApp();
			if(objApp.Lp0(Assembly.GetExecutingAssembly().GetName().Name)) return true;
			
	return within_limit(Num);
        }

		protected bool Lp()
		{
			VmApp objApp = GetApp() ;
			// On success this fills License with a script block, and on failure it redirects to
			// the trial page and returns false so Page_Load stops before init_page.
			if(objApp.Lp(Assembly.GetExecutingAssembly().GetName().Name))
			{
				DateTime dt=DateTime.Now;
				// Ticks are 100 ns units, so dividing by 10000, 1000 and 60 gives whole minutes;
				// 90 minutes after dt0 is 54,000,000,000 ticks, which becomes 5,400,000 ms, then
				// 5,400 s, then 90.
				long T=(dt.Ticks-dt0.Ticks)/10000/1000/60;

				// Msg is the company value VmApp captured at construction; a non-empty value
				// selects the licensed script, and an empty one selects the trial script with
				// module name and elapsed minutes.
				if(objApp.Msg.Length>0)
					License="<Script language=JavaScript>License='"+objApp.Msg+"'</Script>";
				else
					License="<Script language=JavaScript>Module='"+appstr+"';T="+T.ToString()+";License='Trial'</Script>";



				return true;
			}
			else
			{
                Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);

				return false;
			}
		}


        //-------------------------------------------------
        // VmApp
        //-------------------------------------------------
	private VmApp GetApp() {
		// Created on the first request only and then reused by every page and request in the
		// application, so the VmApp constructor and its setup normally run once.
		if(Application[appstr]==null)
			Application[appstr]=new VmApp();
 
		return (VmApp)Application[appstr];
	}

		//-------------------------------------------------
		// GetTable: the tables (Date_Time, Data) side by side, one row per time, one column per item captioned by its description
		//-------------------------------------------------
		protected DataTable GetTable(DataTable[] dts,string[] items)
		{
			// Column 0 holds the timestamp, and each item gets a double column named Item0, Item1
			// and so on, with its description as the caption that FormatDataGrid uses as the
			// header.
			DataTable dt=new DataTable();
			dt.Columns.Add("Date Time",typeof(DateTime));
			for(int i=0;i<items.Length;i++) dt.Columns.Add("Item"+i,typeof(double)).Caption=items[i];

			// Keyed by timestamp so output rows come out in ascending time even though source
			// tables are merged one after another. For example, table 0 with 10:00 and 10:05 and
			// table 1 with 10:05 and 10:10 give three rows, with 10:00 missing Item1 and 10:10
			// missing Item0 (DBNull).
			System.Collections.Generic.SortedDictionary<DateTime,DataRow> rows=new System.Collections.Generic.SortedDictionary<DateTime,DataRow>();
			for(int i=0;i<dts.Length;i++)
				foreach(DataRow r in dts[i].Rows)
				{
					// Each source table must have Date_Time and Data columns, as the query in
					// GetDataTable selects; dts must not be longer than items, or column i+1 does
					// not exist.
					DateTime t=(DateTime)r["Date_Time"];
					// Rows are created but not added until every table is merged; a repeated
					// timestamp within one table overwrites that table's earlier value.
					if(!rows.ContainsKey(t)) { rows[t]=dt.NewRow(); rows[t][0]=t; }
					rows[t][i+1]=r["Data"];
				}
			foreach(DataRow r in rows.Values) dt.Rows.Add(r);
			return dt;
		}

		//-------------------------------------------------
		// FormatDataGrid: one column per table column with its format
		//-------------------------------------------------
		protected void FormatDataGrid(DataGrid grid,DataTable dt,string[] formats)
		{
			// Clearing first keeps repeated binds from stacking columns. formats needs one entry
			// per table column, with index 0 for the time column; BindData sizes Formats as
			// lines+1 for this.
			grid.Columns.Clear();
			for(int i=0;i<dt.Columns.Count;i++)
			{
				BoundColumn column=new BoundColumn();
				column.HeaderText=dt.Columns[i].Caption;
				column.DataField=dt.Columns[i].ColumnName;
				column.DataFormatString=formats[i];
				grid.Columns.Add(column);
			}
		}
    }

  //-----------------------------------------------------
  // VmApp
  //-----------------------------------------------------
	public sealed class VmApp:VmObject
	{
		public string AssemblyName;

		/// <summary>
		/// Static 256-byte buffers shared by all VmApp instances; the constructor refills them with
		/// random bytes and passes them to first, and Lp and Lp0 pass the same buffers to Loop2 and
		/// Loop0.
		/// </summary>
		static private byte[] b=new byte[256] ;
		static private byte[] p=new byte[256] ;
		static private byte[] q=new byte[256] ;

		/// <summary>
		/// Static and copied from _company after first runs; it is exposed through Msg.
		/// </summary>
		static string company="";

		public VmApp()
		{
			AssemblyName="";
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;

			// Path of this module's own DLL in the bin directory; it is handed to first together
			// with the random buffers.
			string strFileName=HttpRuntime.BinDirectory
				+Assembly.GetExecutingAssembly().GetName().Name+".dll";

			RandomNumberGenerator r=RandomNumberGenerator.Create();
	 
			r.GetBytes(b);
			r.GetBytes(p);
			r.GetBytes(q);
 
			first(strFileName,b,p,q);

			company=_company;

		}

		public bool Lp(string name)
		{
			// Returns false without calling Loop2 unless the caller's assembly name compares equal
			// to the one recorded at construction.
			if(AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b, p, q);
		}		

		public bool Lp0(string name)
		{
			// Same name gate as Lp, but the decision comes from Loop0; MessageNum uses it to
			// bypass the item limit.
			if(AssemblyName.CompareTo(name)!=0) return false;

			return Loop0(b,p,q);
		}
		public string Msg {get{return company;}}
    }

    //---------------------------------------------------
    // data_common1
    //---------------------------------------------------
    public class data_common1:common0
    {
		/// <summary>
		/// The keys written here (S_P, S_T, I_O) are the ones SetPage and
		/// realtime_data_main.BindData read back, so renaming one needs the same change in all
		/// three places. Saving to a StringWriter produces the whole document as a string, which
		/// becomes the stored information.
		/// </summary>
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();

			string strXml="<root></root>";
			doc.Load(new StringReader(strXml));

			AddItem(doc,"S_P",get_textbox("ServerPort"));	
			AddItem(doc,"S_T",get_textbox("ScanTime"));
			AddItem(doc,"I_O",get_textbox("IOParam"));

			StringWriter sw = new StringWriter() ;
			doc.Save(sw);

			return sw.ToString();
		}

		protected void SetPage(XmlDocument doc)
		{
			set_textbox("ServerPort"	,GetItem(doc,"S_P"));
			set_textbox("ScanTime"		,GetItem(doc,"S_T"));
			set_textbox("IOParam"		,GetItem(doc,"I_O"));
		}

		protected void OnAdd(object s,EventArgs e)
		{
			// When the limit check fails, the hidden "max" message is shown in the Msg label and
			// nothing is stored.
			if(!MessageNum(100)) { show_hidden_value_on_lable("max","Msg"); return;}

			// The record is stored with the MAC_DATA kind and the XML built by CreateInfo.
			on_add_with_pid(MAC_DATA, CreateInfo() );
		}
    }

    //---------------------------------------------------
    // realtime_data_main
    //---------------------------------------------------
    public class realtime_data_main:common0
    {
		/// <summary>
		/// Binding happens only on first load, because Page_Load calls init_page only when the
		/// request is not a postback.
		/// </summary>
		protected override void init_page() {	BindData();		}

		//-------------------------------------------------------------
		// TableFrame
		//-------------------------------------------------------------
		protected DataTable TableFrame()
		{
			// Column order and names are fixed because AddField, CreateScriptData and the grid's
			// bound fields address them by name.
			DataTable dt=new DataTable();
			dt.Columns.Add("ID",typeof(System.Int32));
			dt.Columns.Add("Value",typeof(System.String));
			dt.Columns.Add("Edit",typeof(System.String));
			dt.Columns.Add("Description",typeof(System.String));
			dt.Columns.Add("Controller",typeof(System.String));
			dt.Columns.Add("Point",typeof(System.String));
			dt.Columns.Add("Type",typeof(System.String));
			dt.Columns.Add("Precision",typeof(System.String));
			return dt;
		}

		//-------------------------------------------------------------
		// CreateEmptyTable
		//-------------------------------------------------------------
		private DataTable CreateEmptyTable(int rows)
		{
			DataTable dt=TableFrame();
			for(int i=0;i<rows;i++)
			{
				DataRow row = dt.NewRow();
				// IDs run from 1, while the HTML element ids and JavaScript array indexes built
				// later use the zero-based row index.
				row["ID"]=i+1;
				dt.Rows.Add(row);
			}
			return dt;
		}

		//-------------------------------------------------------------
		// AddField
		//-------------------------------------------------------------
		private void AddField(DataTable dt,int i,string[] Items)
		{
			// Items must have at least five entries in the order controller, point, type,
			// precision, description; BindData only passes lines with five or more fields.
			dt.Rows[i]["Controller"]=Items[0];
			dt.Rows[i]["Point"]=Items[1];
			dt.Rows[i]["Type"]=Items[2];
			dt.Rows[i]["Precision"]=Items[3];
			dt.Rows[i]["Description"]=Items[4];

			//-----------------------------------------------
			// Value
			//-----------------------------------------------
			string strType=Items[2];

			string UN_Value_Name="Value";

			string DO_Image="../images/off.gif";
			// AI and AO rows show a label starting at 0, and DI and DO rows show the off image;
			// both use the id IN_i, where i is the row index. Other types leave Value as DBNull.
			if(strType=="AI" || strType=="AO")
				dt.Rows[i][UN_Value_Name]="<label id=IN_"+i.ToString()+">0</label>";
			if(strType=="DI" || strType=="DO")
				dt.Rows[i][UN_Value_Name]="<img id=IN_"+i.ToString()+" src="+DO_Image+">";

			//-----------------------------------------------
			// Edit
			//-----------------------------------------------
			string UN_Edit_Name="Edit";
			string On_Image="../images/sw1.gif";
			string Off_Image="../images/sw2.gif";
			string AO_size="5";

			// AO rows get a text box and an OK button that call sw(i), and DO rows get a clickable
			// image with on and off sources. The index i matches the JavaScript arrays because
			// GetScriptData starts at row 0.
			if(strType=="AO")
				dt.Rows[i][UN_Edit_Name]="<input Type=Text size="+AO_size+" id=OUT_"+i.ToString()+"></input><input Type=button value=OK onclick=sw("+i.ToString()+")></input>";
			if(strType=="DO")
				dt.Rows[i][UN_Edit_Name]="<img id=OUT_"+i.ToString()+" src="+On_Image
					+" src2="+Off_Image
					+" onmousedown=sw("+i.ToString()+")>";

		}

		//-------------------------------------------------------------
		// CreateScriptData
		//-------------------------------------------------------------
		public static string CreateScriptData(DataTable dt,string Field,int s,int N,string mark)
		{
			// Emits a JavaScript array of rows s to s+N-1, renumbered from 0; mark quotes string
			// values, and an empty mark emits the value bare. For example, Point values A and B
			// give Point=new Array();Point[0]='A';Point[1]='B';. s+N must not exceed the row
			// count.
			string s_JS=Field+"=new Array();";

			for(int i=s;i<s+N;i++)
			{
				int j=i-s;
				string str=dt.Rows[i][Field].ToString();
				s_JS+=Field+"["+j.ToString()+"]="+mark+str+mark+";";
			}
			return s_JS;
		}

		//-------------------------------------------------------------
		// GetScriptData
		//-------------------------------------------------------------
		public string js="";
		/// <summary>
		/// Always covers all rows starting at 0. Only the title is JavaScript-encoded; ServerPort
		/// and ScanTime are inserted as bare expressions, so they must already be valid script
		/// values.
		/// </summary>
		public string GetScriptData(DataTable dt,string ServerPort, string ScanTime,string Title)
		{
			int s=0;

			int Grids=dt.Rows.Count;

			string s_JS="Select=1;";
			s_JS+="GroupName='"+HttpUtility.JavaScriptStringEncode(Title)+"';";
			s_JS+="PageIndex="+s.ToString()+";";
			s_JS+="N="+Grids.ToString()+";";
			s_JS+="Step="+ScanTime+";";
			s_JS+="ServerPort="+ServerPort+";";

			s_JS+=CreateScriptData(dt,"Controller",s,Grids,"'");
			s_JS+=CreateScriptData(dt,"Point",		s,Grids,"'");
			s_JS+=CreateScriptData(dt,"Type",			s,Grids,"'");
			// Precision is emitted without quotes so the client receives numbers.
			s_JS+=CreateScriptData(dt,"Precision",	s,Grids,"");


			s_JS="<Script type=text/javascript>"+s_JS+"</Script>\n";
			return s_JS;
		}

		//-------------------------------------------------------------
		// HideEditField
		//-------------------------------------------------------------
		private void HideEditField(DataTable dt,DataGrid grid)
		{
			int N=1;	// remove the "Edit" column
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if((string)dt.Rows[i]["Type"]=="AO" || (string)dt.Rows[i]["Type"]=="DO") 
				{
					N=0;	// do not remove the "Edit" column
					break;
				}
			}
			if(N==1)		grid.Columns.Remove(grid.Columns[1]);
		}
		//-------------------------------------------------------------
		// BindData
		//-------------------------------------------------------------
		protected override void BindData()
		{
			// Nothing is bound when there is no current row or the PW query value does not match
			// the row's view password.
			DataRow dr=row;			
			if(dr==null) return;

			if(!match_pw(Request.QueryString["PW"],dr["PWView"])) return;



			XmlDocument doc=get_xml_information(dr);

			//-------------------------------
			// Parameters
			//-------------------------------
			string ServerPort=GetItem(doc,"S_P");
			string ScanTime=GetItem(doc,"S_T");

			string strIO=GetItem(doc,"I_O");
			// Normalizes line endings. "a\r\nb" becomes "a\r\rb" and then "a\rb", and a single
			// blank line between entries also collapses.
			strIO=strIO.Replace("\n","\r");
			strIO=strIO.Replace("\r\r","\r");

			//----------------------------------------
			// Lines
			//-----------------------------------------
			string[] Lines=strIO.Split('\r');

			//--------------------------------------
			// Get the number of valid lines
			//--------------------------------------
			int valid_lines=0;
			// The first pass only counts lines with at least five fields so the table can be
			// sized. The second pass must use the same test, or AddField would index past the
			// table.
			for(int i=0;i<Lines.Length;i++)
			{
				string str=Lines[i];
				string[] item=str.Split(';');
				if(item.Length>=5) valid_lines++;
			}

			DataTable dt=CreateEmptyTable(valid_lines);

			valid_lines=0;
			for(int i=0;i<Lines.Length;i++)
			{
				string str=Lines[i];
				string[] item=str.Split(';');
				if(item.Length>=5) 
				{
					AddField(dt,valid_lines,item);
					valid_lines++;
				}
			}

			// The page must contain a DataGrid with ID "grid".
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.DataSource=dt;
			grid.DataBind();

			//-------------------------
			// adding script data
			//-------------------------
			js=GetScriptData(dt,ServerPort,ScanTime,(string)dr["Title"]);

		}
    }
    //---------------------------------------------------
    // realtime_data_add
    //---------------------------------------------------
    public class realtime_data_add:data_common1
    {
		override protected void init_page()
		{
			// A new record has nothing to modify, and Add is also disabled when may_post reports
			// that posting is not allowed.
			init_title();

			disable_button("Modify");
			if(!may_post()) disable_button("Add");
		}

    }

    //---------------------------------------------------
    // realtime_data_modify
    //---------------------------------------------------
    public class realtime_data_modify:data_common1
    {
		override protected void init_page()
		{
			init_title();

			DataRow dr=row;
			if(dr==null) return;

			// The edit password (PWEdit) is required here, unlike PWView on the view pages; on a
			// mismatch the form stays empty.
			if(!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;

			// The record ID is kept in the hidden field "infoid" so it survives into the postback
			// that saves the changes.
			set_hidden_value("infoid",((int)dr["ID"]).ToString());

			modify_title_directorytree=dr;

			// modify

			XmlDocument doc=get_xml_information(dr);
			SetPage(doc);
		}
    }

    //-------------------------------------------
    // trend_common
    //-------------------------------------------
    public class trend_common1:common0
    {
		/// <summary>
		/// Key set for trend pages: server port, scan time, Y range, Y and X formats and I/O lines;
		/// realtime_trend_main.BindData reads the same keys.
		/// </summary>
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();

			string strXml="<root></root>";
			doc.Load(new StringReader(strXml));

			AddItem(doc,"S_P",get_textbox("ServerPort"));	
			AddItem(doc,"S_T",get_textbox("ScanTime"));
	
			AddItem(doc,"Y_1",get_textbox("YMax"));
			AddItem(doc,"Y_2",get_textbox("YMin"));
			AddItem(doc,"Y_F",get_textbox("YFormat"));
			AddItem(doc,"X_F",get_textbox("XFormat"));
			AddItem(doc,"I_O",get_textbox("IOParam"));

			StringWriter sw = new StringWriter() ;
			doc.Save(sw);

			return sw.ToString();
		}

		protected void SetPage(XmlDocument doc)
		{
			set_textbox("ServerPort"	,GetItem(doc,"S_P"));
			set_textbox("ScanTime"		,GetItem(doc,"S_T"));

			set_textbox("YMax"			,GetItem(doc,"Y_1"));
			set_textbox("YMin"			,GetItem(doc,"Y_2"));
			set_textbox("YFormat"		,GetItem(doc,"Y_F"));
			set_textbox("XFormat"		,GetItem(doc,"X_F"));
			set_textbox("IOParam"		,GetItem(doc,"I_O"));
		}
		protected void OnAdd(object s,EventArgs e)
		{
			if(!MessageNum(100)) { show_hidden_value_on_lable("max","Msg"); return;}

			// Stored with the MAC_TRED kind, after the same limit check as the other add handlers.
			on_add_with_pid(MAC_TRED, CreateInfo() );
		}
    }

    //---------------------------------------------------
    // realtime_trend_main
    //---------------------------------------------------
    public class realtime_trend_main:common0
    {
		/// <summary>
		/// Like the data view, binding happens only on the first load.
		/// </summary>
		protected override void init_page() {	BindData();		}

		//-------------------------------------------------------------
		// CreateScriptData
		//-------------------------------------------------------------
		private string CreateScriptData(string name,int N,string Value,string mark)
		{
			// Fills N entries with the same value; BindData uses this to create R with one 0 per
			// line.
			string s_JS=name+"=new Array();";
			for(int i=0;i<N;i++)
				s_JS+=name+"["+i.ToString()+"]="+mark+Value+mark+";";

			return s_JS;
		}
		private string CreateScriptData(string name, string[] items,string mark)
		{
			string s_JS=name+"=new Array();";
			for(int i=0;i<items.Length;i++)
				s_JS+=name+"["+i.ToString()+"]="+mark+items[i]+mark+";";

			return s_JS;
		}
		//-------------------------------------------------------------
		// BindData
		//-------------------------------------------------------------
		public string js="";
		protected override void BindData()
		{
			DataRow dr=row;			
			if(dr==null) return;

			if(!match_pw(Request.QueryString["PW"],dr["PWView"])) return;


			XmlDocument doc=get_xml_information(dr);

			string ServerPort=GetItem(doc,"S_P");
			string ScanTime=GetItem(doc,"S_T");
			int YMax=10; 
			// A missing or non-integer value makes int.Parse throw, and the exception is swallowed
			// so the defaults of 10 and -10 remain.
			try{	YMax=int.Parse(GetItem(doc,"Y_1"));}catch(Exception){}
			int YMin=-10;
			try{	YMin=int.Parse(GetItem(doc,"Y_2"));}catch(Exception){}
			string YFormat=GetItem(doc,"Y_F");
			string XFormat=GetItem(doc,"X_F");

			string strIO=GetItem(doc,"I_O");
			strIO=strIO.Replace("\n","\r");
			strIO=strIO.Replace("\r\r","\r");

			//----------------------------------------
			// Lines
			//-----------------------------------------
			string[] Lines=strIO.Split('\r');

			//--------------------------------------
			// Get the number of valid lines
			//--------------------------------------
			int valid_lines=0;
			for(int i=0;i<Lines.Length;i++)
			{
				string str=Lines[i];
				string[] item=str.Split(';');
				// Trend lines need four fields: controller, point, color, description. The
				// counting pass and the filling pass use the same test so the arrays match in
				// size.
				if(item.Length>=4) valid_lines++;
			}


			string[] Controllers=new string[valid_lines];
			string[] Points=new string[valid_lines];
			string[] Colors=new string[valid_lines];
			string[] Descriptions=new string[valid_lines];

			valid_lines=0;
			for(int i=0;i<Lines.Length;i++)
			{
				string str=Lines[i];
				string[] item=str.Split(';');
				if(item.Length>=4) 
				{
					Controllers[valid_lines]=item[0];
					Points[valid_lines]=item[1];
					Colors[valid_lines]=item[2];
					Descriptions[valid_lines]=item[3];

					valid_lines++;
				}
			}

			//-------------------------------------
			// create script data
			//-------------------------------------
			string Title="'"+HttpUtility.JavaScriptStringEncode((string)dr["Title"])+"'";

			string s_JS="Select=1;";
			s_JS+="GroupName="+Title +";";

			s_JS+="Lines="+valid_lines.ToString()+";";
			s_JS+="Step="+ScanTime+";";
			s_JS+="ServerPort="+ServerPort+";";

			s_JS+="max="+YMax.ToString()+";";
			s_JS+="min="+YMin.ToString()+";";

			// The format strings are placed inside single quotes as they are, without encoding.
			s_JS+="YFormat='"+YFormat+"';";
			s_JS+="XFormat='"+XFormat+"';";

			s_JS+=CreateScriptData("Controller",	Controllers,"'");
			s_JS+=CreateScriptData("Point",			Points		,"'");
			// Colors are emitted without quotes, so each must be a valid script literal.
			s_JS+=CreateScriptData("Colors",		Colors		,"");
			s_JS+=CreateScriptData("R",				valid_lines,"0","");

			js="<Script>"+s_JS+"</Script>\n";


			//--------------------------
			// color label
			//--------------------------
			string line_text="";
			for(int i=0;i<valid_lines;i++)
				line_text+="<font color=#"+Colors[i].Substring(2)+">"+(i+1).ToString()+" "+Descriptions[i]+"</font><br>";
			set_label("LineLabel",line_text);
		}
    }
    //---------------------------------------------------
    // realtime_trend_add
    //---------------------------------------------------
    public class realtime_trend_add:trend_common1
    {
		override protected void init_page()
		{
			init_title();

			disable_button("Modify");
			if(!may_post()) disable_button("Add");
		}
    }

    //---------------------------------------------------
    // realtime_trend_modify
    //---------------------------------------------------
    public class realtime_trend_modify:trend_common1
    {
		override protected void init_page()
		{
			init_title();

			DataRow dr=row;
			if(dr==null) return;

			if(!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;

			set_hidden_value("infoid",((int)dr["ID"]).ToString());

			modify_title_directorytree=dr;

			// modify

			XmlDocument doc=get_xml_information(dr);
			SetPage(doc);
		}
    }

    //------------------------------------------
    // historical_data_common
    //------------------------------------------
    public class historical_data_common1:common0
    {
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();

			string strXml="<root></root>";
			doc.Load(new StringReader(strXml));

			// Keys D_B, T_F and I_O are read back by SetPage and historical_data_main.BindData.
			AddItem(doc,"D_B",get_textbox("DBTable"));	
			AddItem(doc,"T_F",get_textbox("TFormat"));

			AddItem(doc,"I_O",get_textbox("IOParam"));

			StringWriter sw = new StringWriter() ;
			doc.Save(sw);

			return sw.ToString();
		}

		protected void SetPage(XmlDocument doc)
		{
			set_textbox("DBTable"		,GetItem(doc,"D_B"));
			set_textbox("TFormat"		,GetItem(doc,"T_F"));

			set_textbox("IOParam"		,GetItem(doc,"I_O"));
		}
		protected void OnAdd(object s,EventArgs e)
		{
			if(!MessageNum(100)) { show_hidden_value_on_lable("max","Msg"); return;}

			// Stored with the MAC_HDAT kind.
			on_add_with_pid(MAC_HDAT, CreateInfo() );
		}
    }

    //---------------------------------------------------
    // historical_data_main
    //---------------------------------------------------
    public class historical_data_main:common0
    {
		//-----------------------------------
		// init_page
		//-----------------------------------
		protected override void init_page()
		{
			// The three date dropdown sets are filled, and the DB set starts at the current date.
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_date_dropdownlist("DB3","DB2","DB1",15);
			set_date_dropdownlist("DC3","DC2","DC1",15);

			set_date("DB3","DB2","DB1",DateTime.Now) ;

			// The default range runs from today to tomorrow; because the query uses Date_Time<dt2,
			// it covers today only.
			set_hidden_value("dt1",DateTime.Today.AddDays(0).ToString()) ;
			set_hidden_value("dt2",DateTime.Today.AddDays(1).ToString()) ;
	

			BindData();
		}

	//------------------------
	// get_first_date
	//------------------------
	protected override DateTime get_first_date() { return (DateTime.Today.AddYears(-10)) ; }

        //-----------------------------------
        // BindData
        //-----------------------------------
        protected override void BindData()
		{
			DataRow dr=row;			
			if(dr==null) return;

			if(!match_pw(Request.QueryString["PW"],dr["PWView"])) return;


			XmlDocument doc=get_xml_information(dr);

			string strIO=GetItem(doc,"I_O");
			

			// Empty or whitespace-only I/O text yields no lines instead of one empty line;
			// otherwise lines are split on newline and passed through re_make_lines.
			string[] lines=strIO.Trim().Length==0?new string[0]:re_make_lines(strIO.Split('\n'));
			string[] IDs=new string[lines.Length];
			string[] Descriptions=new string[lines.Length];

			string[] Formats=new string[lines.Length+1];

			Formats[0]=GetItem(doc,"T_F");

			// Each line must have at least three fields: numeric ID, description and value format.
			// Format i+1 belongs to item i because format 0 is the time column's T_F.
			for(int i=0;i<lines.Length;i++)
			{
				string s=lines[i];
				string[] data=s.Split(';');
				IDs[i]=data[0];
				Descriptions[i]=data[1];
				Formats[i+1]=data[2];
			}

			DataGrid grid=(DataGrid)FindControl("grid");

			string Title=(string)dr["Title"];
			set_label("TL",Title);

			DataTable dt=GetDataTable(grid,
				Title,
				GetItem(doc,"D_B"),
				IDs,
				Descriptions,
				Formats);

			// Paging is turned on only when there are more rows than fit on one page.
			grid.AllowPaging=(dt.Rows.Count>grid.PageSize);


			grid.DataSource=dt;
			grid.DataBind();

			// The hidden fields round-trip DateTime.ToString and DateTime.Parse under the current
			// culture.
			DateTime dt1=DateTime.Parse(get_hidden_value("dt1"));
			DateTime dt2=DateTime.Parse(get_hidden_value("dt2"));

			set_label("StartDate",dt1.ToString("d"));
			// dt2 is exclusive, so the end date shown is one day earlier; the default
			// today-to-tomorrow range displays today for both dates.
			set_label("EndDate",dt2.AddDays(-1).ToString("d"));

			set_label("BusinessName",get_information(SYS_INFO,"B_N"));
		}
		//-------------------------------------------------------------
		// GetDataTable
		//-------------------------------------------------------------
		public DataTable GetDataTable(DataGrid grid,string g,
			string DB,string[] IDs,string[] Items,string[] Formats)
		{							
			DateTime dt1=DateTime.Parse(get_hidden_value("dt1"));
			DateTime dt2=DateTime.Parse(get_hidden_value("dt2"));


			int n=Items.Length;

			if(n!=0)
			{

				DataTable[] dts=new DataTable[n];

				// Only the table name is built into the SQL, after bracket-quoting; ID and dates
				// are passed as parameters.
				string table=QuoteTableName(DB);

				for(int i=0;i<n;i++)
				{
					string s_SQL="select Date_Time, Data from "+table;
					s_SQL+=" Where ID=@id";
					s_SQL+=" AND Date_Time>=@t1 AND Date_Time<@t2";
					s_SQL+=" ORDER BY Date_Time";

					// Command
					OleDbCommand cmd=new OleDbCommand(s_SQL,GetCnn());
					// OleDb binds parameters by position, so they are added in the order they
					// appear in the statement: id, then start, then end. Each ID must parse as an
					// int, or int.Parse throws.
					cmd.Parameters.Add("@id",OleDbType.Integer).Value=int.Parse(IDs[i]);
					cmd.Parameters.Add("@t1",OleDbType.Date).Value=dt1;
					cmd.Parameters.Add("@t2",OleDbType.Date).Value=dt2;

					// Table
					dts[i]=GetTable(cmd);
				}

				// combine tables
				DataTable dt=GetTable(dts,Items);

				FormatDataGrid(grid,dt,Formats);

				// Only the BoundColumns added by FormatDataGrid are shown, so the Item columns
				// display their captions and formats.
				grid.AutoGenerateColumns=false;

				return dt;
			}
			
			// With no items the result has only the Date Time column, and the grid's columns are
			// left as they were.
			return GetTable(new DataTable[0],Items);
		}

		//-------------------------------------------------------------
		// QuoteTableName
		//-------------------------------------------------------------
		private static string QuoteTableName(string name)
		{
			// Each dot-separated part is trimmed; one existing bracket pair is removed and its ]]
			// unescaped, then the part is wrapped and ] is doubled again. For example,
			// "dbo.[My]]Tab]" becomes "[dbo].[My]]Tab]", and quoting an already quoted name gives
			// the same result.
			string[] parts=name.Trim().Split('.');
			for(int i=0;i<parts.Length;i++)
			{
				string part=parts[i].Trim();
				if(part.Length>=2 && part.StartsWith("[") && part.EndsWith("]"))
					part=part.Substring(1,part.Length-2).Replace("]]","]");
				parts[i]="["+part.Replace("]","]]")+"]";
			}
			return string.Join(".",parts);
		}

	}
    //---------------------------------------------------
    // historical_data_add
    //---------------------------------------------------
    public class historical_data_add:historical_data_common1
    {
		override protected void init_page()
		{
			// Same setup as the other add pages: Modify disabled, and Add disabled when may_post
			// returns false.
			init_title();

			disable_button("Modify");
			if(!may_post()) disable_button("Add");
		}

    }

    //---------------------------------------------------
    // historical_data_modify
    //---------------------------------------------------
    public class historical_data_modify:historical_data_common1
    {
		override protected void init_page()
		{
			init_title();

			DataRow dr=row;
			if(dr==null) return;

			// Requires PWEdit, then stores the ID in "infoid" and loads the saved settings into
			// the form.
			if(!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;

			set_hidden_value("infoid",((int)dr["ID"]).ToString());

			modify_title_directorytree=dr;

			// modify

			XmlDocument doc=get_xml_information(dr);
			SetPage(doc);
		}

    }

    //-------------------------------------------
    // historical_trend_common
    //-------------------------------------------
    public class historical_trend_common1:common0
    {
		/// <summary>
		/// Adds X_2 for the second X format alongside the Y range and formats; SetPage reads back
		/// the same keys.
		/// </summary>
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();

			string strXml="<root></root>";
			doc.Load(new StringReader(strXml));

			AddItem(doc,"D_B",get_textbox("DBTable"));
	
			AddItem(doc,"Y_1",get_textbox("YMax"));
			AddItem(doc,"Y_2",get_textbox("YMin"));
			AddItem(doc,"Y_F",get_textbox("YFormat"));
			AddItem(doc,"X_F",get_textbox("XFormat"));
			AddItem(doc,"X_2",get_textbox("XFormat2"));
			AddItem(doc,"I_O",get_textbox("IOParam"));

			StringWriter sw = new StringWriter() ;
			doc.Save(sw);

			return sw.ToString();
		}

		protected void SetPage(XmlDocument doc)
		{
			set_textbox("DBTable"		,GetItem(doc,"D_B"));

			set_textbox("YMax"			,GetItem(doc,"Y_1"));
			set_textbox("YMin"			,GetItem(doc,"Y_2"));
			set_textbox("YFormat"		,GetItem(doc,"Y_F"));
			set_textbox("XFormat"		,GetItem(doc,"X_F"));
			set_textbox("XFormat2"		,GetItem(doc,"X_2"));
			set_textbox("IOParam"		,GetItem(doc,"I_O"));
		}
		protected void OnAdd(object s,EventArgs e)
		{
			if(!MessageNum(100)) { show_hidden_value_on_lable("max","Msg"); return;}

			// Stored with the MAC_HTRD kind, after the shared limit check.
			on_add_with_pid(MAC_HTRD, CreateInfo() );
		}
    }

}
