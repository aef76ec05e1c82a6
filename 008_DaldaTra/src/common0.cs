/*
 * Base page for the application. On first load, Page_Load runs the licence check Lp, and only if
 * it passes does it call the subclass's init_page and then step_copy. Postbacks call step_inc
 * instead, and exceptions from both steps are swallowed. The licence state is a single VmApp kept
 * in Application state under appstr and shared by every request. MessageNum passes when VmApp.Lp0
 * accepts this assembly and otherwise defers to within_limit with the given count.
 */
using System;
using System.Reflection;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Win32;

using IXRANEX;

namespace DaldaTra {
	/// <summary>
	/// Summary description for common.
	/// </summary>
	public class common0 : base1 {

		/// <summary>
		/// Static, so it is set once when the class is first used; T in the trial script counts
		/// from then.
		/// </summary>
		private static DateTime dt0=DateTime.Now;

		protected int SYS_INFO=100154;
		protected string appstr="DaldaTra";

		//Trial
		void Page_Load() {
			if(!IsPostBack) {
				if(!Lp())
					return;
				init_page();
				try {
					step_copy();
				}
				catch(Exception){}
			}
			else
				try {
					step_inc();
				}
				catch(Exception){}
		}
		protected virtual void init_page() {
		}
		protected bool MessageNum(int Num) {
			VmApp app=GetApp();
			if(app.Lp0(Assembly.GetExecutingAssembly().GetName().Name)) return true;
			return within_limit(Num);
		}
		protected bool Lp() {
			VmApp app=GetApp();
			if(app.Lp(Assembly.GetExecutingAssembly().GetName().Name)) {
				DateTime dt=DateTime.Now;
				// Ticks are 100 ns, so dividing by 10000, 1000 and 60 gives whole minutes. For
				// example, 36,000,000,000 ticks make 60.
				long t=(dt.Ticks-dt0.Ticks)/10000/1000/60;
				// A non-empty Msg replaces the trial script with one that carries Msg as License.
				if(app.Msg.Length>0) License="<Script language=JavaScript>"+"License='"+app.Msg+"'</Script>";
				else License="<Script language=JavaScript>"+"Module='"+appstr+"'"+";T="+t.ToString()+";License='Trial'</Script>";
				return true;
			}
			else {
				// When the check fails the user is sent to the trial page, and Page_Load skips
				// init_page.
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
		}
		private VmApp GetApp() {
			// Built on first use and then reused by every page.
			if(Application[appstr]==null) Application[appstr]=new VmApp();
			return (VmApp)Application[appstr];
		}
	}

	//Trial
	public sealed class VmApp : VmObject {

		private static byte[] b=new byte[256];
		private static byte[] p=new byte[256];
		private static byte[] q=new byte[256];
		private static string company="";

		public string AssemblyName;
		public VmApp() {
			AssemblyName="";
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
			string file=System.Web.HttpRuntime.BinDirectory+Assembly.GetExecutingAssembly().GetName().Name+".dll";
			// The three static 256-byte buffers are filled with random bytes and passed, with the
			// DLL path, to first. Its _company result becomes Msg.
			Random rnd=new Random();
			rnd.NextBytes(b);
			rnd.NextBytes(p);
			rnd.NextBytes(q);
			first(file, b,p,q);
			company=_company;
		}
		public bool Lp(string name)	{
			// Any name other than this assembly's is refused before Loop2 runs.
			if(AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b,p,q);
		}
		public bool Lp0(string name) {
			if(AssemblyName.CompareTo(name)!=0) return false;
			return Loop0(b,p,q);
		}
		public string Msg {
			get {return company;}
		}
	}
}
