/*
 * Web Forms pages that store clinical-trial records as XML documents of short-keyed items, plus a
 * date-filtered list of those records. Each record type has a common1 class: CreateInfo writes the
 * form controls into the XML, SetPage reads them back, and OnAdd saves a new record after a limit
 * check. Its main, add and modify subclasses override init_page. common0.Page_Load calls init_page
 * on the first request, but only after the Lp check on a VmApp instance that all pages share
 * through Application state. records_common1 and records_all fill a grid with records between two
 * dates and filter them by keyword.
 */
using System;
using System.Data;
using System.Web;
using System.IO;
using System.Xml;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Reflection;

namespace VmClinicalTrials
{
	/// <summary>
	/// Base for every record page here: it gates the first request on the shared VmApp check and
	/// hands page-specific setup to init_page.
	/// </summary>
	public class common0 : IXRANEX.base1 
	{
		/// <summary>
		/// Static, so it is set once when the type is first used and is shared by all pages and
		/// requests in the process; Lp measures elapsed minutes from it.
		/// </summary>
		static DateTime dt0 = DateTime.Now;
		/// <summary>
		/// Used as the Application-state key for the shared VmApp, as the app query value on the
		/// trial redirect, and as the Module text in the emitted script.
		/// </summary>
		string appstr = "VM Clinical Trials";
		protected int SYS_INFO = 100353;
		/// <summary>
		/// On the first request a failed Lp has already issued a redirect, so setup is skipped;
		/// later postbacks only call step_inc.
		/// </summary>
		private void Page_Load() //Page
		{
			if ( !IsPostBack ) //First
			{
				if ( !Lp() ) return;
				init_page();
				step_copy();
				LoadDiscussion();
			}
			else
				step_inc();
		}
		protected virtual void init_page() {}
		/// <summary>
		/// Returns true at once when Lp0 passes for this assembly; otherwise within_limit decides
		/// with the given count, which every OnAdd in this file passes as 50.
		/// </summary>
		protected bool MessageNum( int Num )
		{
			VmApp app = GetApp();
			if ( app.Lp0( Assembly.GetExecutingAssembly().GetName().Name ) )
				return true;
			else
				return within_limit( Num );
		}
		/// <summary>
		/// On success it builds the License script text; on failure it redirects to the trial page
		/// and returns false so that Page_Load stops.
		/// </summary>
		protected bool Lp()
		{
			VmApp app = GetApp();
			if ( app.Lp( Assembly.GetExecutingAssembly().GetName().Name ) )
			{
				DateTime dt = DateTime.Now;
				// Ticks are 100 ns units, so dividing by 10000, 1000 and 60 gives whole minutes
				// since dt0. For example, 90 minutes is 54,000,000,000 ticks, which becomes
				// 5,400,000 ms, then 5,400 s, then 90; integer division drops any remainder.
				long T = ( dt.Ticks - dt0.Ticks )/10000/1000/60;
				// A non-empty Msg replaces the trial script, so Module and T are emitted only when
				// Msg is empty.
				if ( app.Msg.Length > 0 )
					License = "<Script language=JavaScript>License='" + app.Msg + "'</Script>";
				else 
					License = "<Script language=JavaScript>Module='" + appstr + "';T=" + T.ToString() + ";License='Trial'</Script>";
				return true;
			}
			else
			{
				// Prefixing Request.ApplicationPath keeps the trial page under this application's
				// own root.
				Response.Redirect( Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr );
				return false;
			}
		}

		/// <summary>
		/// Creates the VmApp on first use and stores it under appstr, so every later call in the
		/// application gets that same object back.
		/// </summary>
		private VmApp GetApp()
		{
			if ( Application[appstr] == null )
				Application[appstr] = new VmApp();
			return (VmApp)Application[appstr];
		}
	}

	/// <summary>
	/// Holds the assembly name and the values passed to the base-class checks; common0.GetApp keeps
	/// one instance of it in Application state.
	/// </summary>
	public sealed class VmApp : IXRANEX.VmObject
	{
		public string AssemblyName;

		public VmApp()
		{
			AssemblyName = "";
			// Lp and Lp0 compare the name they are given against this value.
			AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
			// Path of this assembly's DLL in the application's bin directory, passed to first.
			string fileName = HttpRuntime.BinDirectory + Assembly.GetExecutingAssembly().GetName().Name + ".dll";
			// b, p and q are static, so each new VmApp refills the arrays that all instances share
			// with fresh random bytes before first runs.
			System.Security.Cryptography.RNGCryptoServiceProvider ran = new System.Security.Cryptography.RNGCryptoServiceProvider();
			ran.GetBytes( b );
			ran.GetBytes( p );
			ran.GetBytes( q );
			first( fileName, b, p, q );
			// _company is read after first has run, and copying it into the static company field
			// is what Msg later returns.
			company = _company;
		}

		/// <summary>
		/// If the name differs from AssemblyName (CompareTo is not zero), this returns false
		/// without calling Loop2; otherwise it returns Loop2's result on the shared arrays.
		/// </summary>
		public bool Lp( string name )
		{
			if ( AssemblyName.CompareTo( name ) != 0 )
				return false;
			return Loop2( b, p, q );
		}
		/// <summary>
		/// Makes the same name check as Lp but ends in Loop0; common0.MessageNum calls it before
		/// falling back to within_limit.
		/// </summary>
		public bool Lp0( string name )
		{
			if ( AssemblyName.CompareTo( name ) != 0 )
				return false;
			return Loop0( b, p, q );
		}
		public string Msg
		{
			get { return company; }
		}

		/// <summary>
		/// 256-byte static arrays, filled in the constructor and passed unchanged to first, Loop2
		/// and Loop0.
		/// </summary>
		static byte[] b = new byte[256];
		static byte[] p = new byte[256];
		static byte[] q = new byte[256];
		static string company = "";
	}

	/// <summary>
	/// Sleep study forms. CreateInfo and SetPage use the same keys, so a key added to one must also
	/// be added to the other or the value will not round-trip.
	/// </summary>
	public class data_SleepStudy_common1 : common0 
	{
		/// <summary>
		/// Copies the selected ScorerList entry into the Scorer textbox, which is the control
		/// CreateInfo saves.
		/// </summary>
		protected void OnScorerListChange( Object sender, EventArgs e )
		{
			set_list_to_textbox( "ScorerList", "Scorer" );
		}

		/// <summary>
		/// Checkboxes are stored as "1" or "0". The date is built from the three DA dropdowns and
		/// stored as a long date string, which the modify page later reads back with set_date.
		/// </summary>
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			AddItem( doc, "S_N", get_textbox( "StudyNumber" ) );
			AddItem( doc, "S_R", get_textbox( "Scorer" ) );
			if ( get_checkbox( "ScoredCheck" ) )
				AddItem( doc, "S_C", "1" );
			else
				AddItem( doc, "S_C", "0" );
			if ( get_checkbox( "SavedCheck" ) )
				AddItem( doc, "S_V", "1" );
			else
				AddItem( doc, "S_V", "0" );
			if ( get_checkbox( "SentCheck" ) )
				AddItem( doc, "S_T", "1" );
			else
				AddItem( doc, "S_T", "0" );
			AddItem( doc, "R_1", get_textbox( "ReportLink1" ) );
			AddItem( doc, "R_2", get_textbox( "ReportLink2" ) );
			AddItem( doc, "R_3", get_textbox( "ReportLink3" ) );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		/// <summary>
		/// D_T is left out here; main pages put it into the DT textbox as text and modify pages
		/// load it into the dropdowns, each before calling this.
		/// </summary>
		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			set_textbox( "StudyNumber", GetItem( doc, "S_N" ) );
			set_textbox( "Scorer", GetItem( doc, "S_R" ) );
			set_checkbox( "ScoredCheck", GetItem( doc, "S_C" ) );
			set_checkbox( "SavedCheck", GetItem( doc, "S_V" ) );
			set_checkbox( "SentCheck", GetItem( doc, "S_T" ) );
			set_textbox( "ReportLink1", GetItem( doc, "R_1" ) );
			set_textbox( "ReportLink2", GetItem( doc, "R_2" ) );
			set_textbox( "ReportLink3", GetItem( doc, "R_3" ) );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// When MessageNum(50) fails, the hidden "max" value is shown in the Msg label and nothing
		/// is saved; otherwise the document is saved under CLT_DSLP.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_DSLP, CreateInfo() );
		}
	}

	/// <summary>
	/// View page: it loads the record only when the PW query value matches the row's PWView column,
	/// and on a mismatch the controls stay empty.
	/// </summary>
	public class data_SleepStudy_main : data_SleepStudy_common1 
	{
		protected override void init_page() 
		{
			// When row is null the page shows no record data.
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}

		/// <summary>
		/// Each report handler opens the link currently in its textbox, which SetPage filled from
		/// R_1 to R_3.
		/// </summary>
		public void OnReport1( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink1" ) );
		}

		public void OnReport2( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink2" ) );
		}

		public void OnReport3( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink3" ) );
		}
	}

	/// <summary>
	/// New-record page: the dates default to today and Modify is disabled because no record exists
	/// yet; Add is also disabled when may_post returns false.
	/// </summary>
	public class data_SleepStudy_add : data_SleepStudy_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			// Fills ScorerList from the items stored under CLT_SCLS so that OnScorerListChange has
			// names to copy.
			set_info_to_list( CLT_SCLS, "ScorerList" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	/// <summary>
	/// Edit page: it requires the row's PWEdit password rather than PWView.
	/// </summary>
	public class data_SleepStudy_modify : data_SleepStudy_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_info_to_list( CLT_SCLS, "ScorerList" );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				// D_T was written with ToLongDateString, and set_date reads that text back into
				// the three dropdowns.
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	/// <summary>
	/// Device forms: S_R encodes the SR radio list, storing "Sent" as "0" and any other selection
	/// as "1".
	/// </summary>
	public class data_ARESDevice_common1 : common0 
	{
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_I", get_textbox( "DeviceID" ) );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			// Any value other than "Sent", including no selection, is stored as "1".
			AddItem( doc, "S_R", get_radiobuttonlist( "SR" ) == "Sent" ? "0" : "1" );
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "DeviceID", GetItem( doc, "D_I" ) );
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			// The reverse mapping shows "0" as Sent, while "1", an empty value or a missing key
			// all show Returned.
			set_radiobuttonlist( "SR", GetItem( doc, "S_R" ) == "0" ? "Sent" : "Returned" );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// Same limit check as the other OnAdd handlers; the record is saved under CLT_DARD.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_DARD, CreateInfo() );
		}
	}

	/// <summary>
	/// View page for devices; it needs the PWView password and then fills DT and the device fields.
	/// </summary>
	public class data_ARESDevice_main : data_ARESDevice_common1 
	{
		protected override void init_page() 
		{
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	public class data_ARESDevice_add : data_ARESDevice_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	public class data_ARESDevice_modify : data_ARESDevice_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	/// <summary>
	/// Study form laid out like the sleep study form, but with AnalysedCheck (A_C) in place of a
	/// scorer and only two report links.
	/// </summary>
	public class data_ARESStudy_common1 : common0 
	{
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			AddItem( doc, "S_N", get_textbox( "StudyNumber" ) );
			if ( get_checkbox( "AnalysedCheck" ) )
				AddItem( doc, "A_C", "1" );
			else
				AddItem( doc, "A_C", "0" );
			if ( get_checkbox( "SavedCheck" ) )
				AddItem( doc, "S_V", "1" );
			else
				AddItem( doc, "S_V", "0" );
			if ( get_checkbox( "SentCheck" ) )
				AddItem( doc, "S_T", "1" );
			else
				AddItem( doc, "S_T", "0" );
			AddItem( doc, "R_1", get_textbox( "ReportLink1" ) );
			AddItem( doc, "R_2", get_textbox( "ReportLink2" ) );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			set_textbox( "StudyNumber", GetItem( doc, "S_N" ) );
			set_checkbox( "AnalysedCheck", GetItem( doc, "A_C" ) );
			set_checkbox( "SavedCheck", GetItem( doc, "S_V" ) );
			set_checkbox( "SentCheck", GetItem( doc, "S_T" ) );
			set_textbox( "ReportLink1", GetItem( doc, "R_1" ) );
			set_textbox( "ReportLink2", GetItem( doc, "R_2" ) );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// Same limit check as the other OnAdd handlers; the record is saved under CLT_DARS.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_DARS, CreateInfo() );
		}
	}

	public class data_ARESStudy_main : data_ARESStudy_common1 
	{
		protected override void init_page() 
		{
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}

		public void OnReport1( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink1" ) );
		}

		public void OnReport2( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink2" ) );
		}
	}

	public class data_ARESStudy_add : data_ARESStudy_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	public class data_ARESStudy_modify : data_ARESStudy_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	/// <summary>
	/// Same fields and keys as data_ARESStudy_common1; only the save constant differs.
	/// </summary>
	public class data_AusEdTest_common1 : common0 
	{
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			AddItem( doc, "S_N", get_textbox( "StudyNumber" ) );
			if ( get_checkbox( "AnalysedCheck" ) )
				AddItem( doc, "A_C", "1" );
			else
				AddItem( doc, "A_C", "0" );
			if ( get_checkbox( "SavedCheck" ) )
				AddItem( doc, "S_V", "1" );
			else
				AddItem( doc, "S_V", "0" );
			if ( get_checkbox( "SentCheck" ) )
				AddItem( doc, "S_T", "1" );
			else
				AddItem( doc, "S_T", "0" );
			AddItem( doc, "R_1", get_textbox( "ReportLink1" ) );
			AddItem( doc, "R_2", get_textbox( "ReportLink2" ) );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			set_textbox( "StudyNumber", GetItem( doc, "S_N" ) );
			set_checkbox( "AnalysedCheck", GetItem( doc, "A_C" ) );
			set_checkbox( "SavedCheck", GetItem( doc, "S_V" ) );
			set_checkbox( "SentCheck", GetItem( doc, "S_T" ) );
			set_textbox( "ReportLink1", GetItem( doc, "R_1" ) );
			set_textbox( "ReportLink2", GetItem( doc, "R_2" ) );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// The record is saved under CLT_AusEdTest when the limit check passes.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_AusEdTest, CreateInfo() );
		}
	}

	public class data_AusEdTest_main : data_AusEdTest_common1 
	{
		protected override void init_page() 
		{
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}

		public void OnReport1( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink1" ) );
		}

		public void OnReport2( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink2" ) );
		}
	}

	public class data_AusEdTest_add : data_AusEdTest_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	public class data_AusEdTest_modify : data_AusEdTest_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}
	
	/// <summary>
	/// Same field mapping as the ARES device form, including the "0"/"1" encoding for S_R.
	/// </summary>
	public class data_FWDevice_common1 : common0 
	{
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_I", get_textbox( "DeviceID" ) );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			AddItem( doc, "S_R", get_radiobuttonlist( "SR" ) == "Sent" ? "0" : "1" );
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "DeviceID", GetItem( doc, "D_I" ) );
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			set_radiobuttonlist( "SR", GetItem( doc, "S_R" ) == "0" ? "Sent" : "Returned" );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// The record is saved under CLT_FWDevice when the limit check passes.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_FWDevice, CreateInfo() );
		}
	}

	public class data_FWDevice_main : data_FWDevice_common1 
	{
		protected override void init_page() 
		{
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	public class data_FWDevice_add : data_FWDevice_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	public class data_FWDevice_modify : data_FWDevice_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	/// <summary>
	/// Like the ARES study form but with five report links, R_1 to R_5, each opened by a matching
	/// OnReport handler on the main page.
	/// </summary>
	public class data_FWStudy_common1 : common0 
	{
		protected override void CreateInfo( XmlDocument doc )
		{
			AddItem( doc, "D_T", get_date( "DA3", "DA2", "DA1" ).ToLongDateString() );
			AddItem( doc, "P_I", get_textbox( "PatientID" ) );
			AddItem( doc, "S_N", get_textbox( "StudyNumber" ) );
			if ( get_checkbox( "AnalysedCheck" ) )
				AddItem( doc, "A_C", "1" );
			else
				AddItem( doc, "A_C", "0" );
			if ( get_checkbox( "SavedCheck" ) )
				AddItem( doc, "S_V", "1" );
			else
				AddItem( doc, "S_V", "0" );
			if ( get_checkbox( "SentCheck" ) )
				AddItem( doc, "S_T", "1" );
			else
				AddItem( doc, "S_T", "0" );
			AddItem( doc, "R_1", get_textbox( "ReportLink1" ) );
			AddItem( doc, "R_2", get_textbox( "ReportLink2" ) );
			AddItem( doc, "R_3", get_textbox( "ReportLink3" ) );
			AddItem( doc, "R_4", get_textbox( "ReportLink4" ) );
			AddItem( doc, "R_5", get_textbox( "ReportLink5" ) );
			AddItem( doc, "O_I", get_textbox( "OtherInfo" ) );
		}

		protected void SetPage( XmlDocument doc )
		{
			set_textbox( "PatientID", GetItem( doc, "P_I" ) );
			set_textbox( "StudyNumber", GetItem( doc, "S_N" ) );
			set_checkbox( "AnalysedCheck", GetItem( doc, "A_C" ) );
			set_checkbox( "SavedCheck", GetItem( doc, "S_V" ) );
			set_checkbox( "SentCheck", GetItem( doc, "S_T" ) );
			set_textbox( "ReportLink1", GetItem( doc, "R_1" ) );
			set_textbox( "ReportLink2", GetItem( doc, "R_2" ) );
			set_textbox( "ReportLink3", GetItem( doc, "R_3" ) );
			set_textbox( "ReportLink4", GetItem( doc, "R_4" ) );
			set_textbox( "ReportLink5", GetItem( doc, "R_5" ) );
			set_textbox( "OtherInfo", GetItem( doc, "O_I" ) );
		}

		/// <summary>
		/// The record is saved under CLT_FWStudy when the limit check passes.
		/// </summary>
		protected void OnAdd( Object s, EventArgs e ) 
		{
			if ( !MessageNum( 50 ) )
				show_hidden_value_on_lable( "max", "Msg" );
			else
				on_add_with_pid( CLT_FWStudy, CreateInfo() );
		}
	}

	public class data_FWStudy_main : data_FWStudy_common1 
	{
		protected override void init_page() 
		{
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWView"] ) ) return;
				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox( "DT", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}

		public void OnReport1( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink1" ) );
		}

		public void OnReport2( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink2" ) );
		}

		public void OnReport3( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink3" ) );
		}

		public void OnReport4( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink4" ) );
		}

		public void OnReport5( Object s, EventArgs e ) 
		{
			document_link( get_textbox( "ReportLink5" ) );
		}
	}

	public class data_FWStudy_add : data_FWStudy_common1 
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			set_current_date( "DA3", "DA2", "DA1" );
			disable_button( "Modify" );
			if ( !may_post() ) disable_button( "Add" );
		}
	}

	public class data_FWStudy_modify : data_FWStudy_common1 
	{
		protected override void init_page()	
		{
			init_title();
			set_date_dropdownlist( "DA3", "DA2", "DA1", 15 );
			DataRow dr = row;
			if ( dr != null ) 
			{
				if ( !match_pw( Request.QueryString["PW"], dr["PWEdit"] )) return;
				modify_title_directorytree = dr;
				infoid = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date( "DA3", "DA2", "DA1", GetItem( doc, "D_T" ) );
				SetPage( doc );
			}
		}
	}

	/// <summary>
	/// Base for record list pages. Its Page_Load makes no Lp check and only runs init_page,
	/// step_copy and step_inc.
	/// </summary>
	public class records_common1 : IXRANEX.base1 
	{
		private void Page_Load() //Page
		{
			if ( !IsPostBack ) //First
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}

		/// <summary>
		/// The initial range runs from the earliest matching record to now. Both ends go into
		/// dropdowns and into hidden fields as DateTime.ToString text, then BindData fills the grid
		/// sorted by DDate descending.
		/// </summary>
		protected void init_page()
		{
			set_hidden_value( "sort", "DDate DESC" );
			DateTime dt1 = first_date;
			DateTime dt2 = DateTime.Now;
			set_date_dropdownlist("DA3","DA2","DA1",30);
			set_date("DA3","DA2","DA1",dt1);
			set_date_dropdownlist("DB3","DB2","DB1",30);
			set_date("DB3","DB2","DB1",dt2);
			set_hidden_value( "dt1", dt1.ToString() );
			set_hidden_value( "dt2", dt2.ToString() );
			BindData();
		}

		/// <summary>
		/// Scans every row that TableName and the current GetWhere select and returns the smallest
		/// DateTime, or now when there are no rows. For example, rows on days 5, 2 and 9: i=0 sets
		/// 5, 2 is smaller so it replaces 5, and 9 is not, so the result is 2.
		/// </summary>
		protected override DateTime get_first_date()
		{
			DateTime dt = DateTime.Now;
			string sql = "select * from " + TableName() + " " + GetWhere();
			DataTable table = GetTable( sql, GetCnn() );
			if ( table.Rows.Count > 0 )
			{
				for ( int i = 0; i < table.Rows.Count; i++ )
				{
					DateTime d = (DateTime)table.Rows[i]["DateTime"];
					if ( i == 0 )
						dt = d;
					if ( d < dt )
						dt = d;
				}
			}
			return dt;
		}

		/// <summary>
		/// Edit and View choose a route by get_pid. A nonzero pid goes to the plugin handler; zero
		/// goes to the plain handler, or for View to the stored link when grid_get_link returns
		/// one.
		/// </summary>
		protected override void OnCommand(Object sender, DataGridCommandEventArgs e ) 
		{
			switch ( e.CommandName ) 
			{
				case "Edit":
				{
					grid_modify_information_with_plugin( e );
					int pid = get_pid( e );
					if ( pid != 0 ) 
						grid_modify_information_with_plugin( e );
					else
						grid_modify_information( e );
					break;
				}
				case "View":
				{
					grid_open_information_with_plugin( e );
					int pid = get_pid( e );
					if ( pid != 0 ) 
						grid_open_information_with_plugin( e );
					else
					{
						string link = grid_get_link(e);
						if ( link.Length > 0 )
							grid_open_information_with_link( link, e );
						else
							grid_open_information( e );
					}
					break;
				}
				case "Directory":
				{
					// Cell 3 holds a LinkButton whose text is the record's directory, and that
					// text becomes the keyword filter.
					set_textbox( "Keyword", ( (LinkButton)e.Item.Cells[3].Controls[0] ).Text );
					// Returns the grid to page 0 so the shorter filtered list is shown from its
					// start; any exception here is ignored so that BindData still runs.
					try {
						set_grid_page( "grid", 0 );
					} catch ( Exception ) {}
					BindData();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Lists every record with a non-empty title, optionally narrowed by the Keyword textbox.
	/// </summary>
	public class records_all : records_common1
	{
		/// <summary>
		/// Columns the grid binds to; Directory holds the source row's Keyword value.
		/// </summary>
		private DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add( "ID", Type.GetType("System.Int32") );
			dt.Columns.Add( "DDate", Type.GetType("System.DateTime") );
			dt.Columns.Add( "Title", Type.GetType("System.String") );
			dt.Columns.Add( "Directory", Type.GetType("System.String") );
			return dt;
		}
		/// <summary>
		/// Both ends of the range are inclusive, so a row dated exactly dt1 or dt2 is kept. Rows
		/// are copied in source order, and the count and the range go into labels, with dates in
		/// short format ("d").
		/// </summary>
		protected override DataTable bind_data( DataTable dt, DateTime dt1, DateTime dt2 )
		{
			long total = 0;
			DataTable data_table = TableFrame();
			for ( int i = 0; i < dt.Rows.Count; i++ )
			{
				DateTime d = (DateTime)dt.Rows[i]["DateTime"];
				if ( d >= dt1 && d <= dt2 )
				{
					DataRow row = data_table.NewRow();
					row["ID"] = dt.Rows[i]["ID"];
					row["DDate"] = d;
					row["Title"] = dt.Rows[i]["Title"];
					row["Directory"] = dt.Rows[i]["Keyword"];
					data_table.Rows.Add( row );
					total ++;
				}
			}
			set_label_value( "TotalRecords", total.ToString() );
			set_label_value( "StartDate", dt1.ToString("d") );
			set_label_value( "EndDate", dt2.ToString("d") );
			return data_table;
		}

		/// <summary>
		/// Returns only the non-empty-title filter when keyword_sql gives an empty string.
		/// </summary>
		protected override string GetWhere()
		{
			string str_all = "where (Title<>'')";
			string str_key = keyword_sql( get_textbox( "Keyword" ) );
			if ( str_key != "" )
				return str_all + " AND" + str_key;
			return str_all;
		}
	}
}
