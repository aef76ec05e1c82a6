/*
 * Gates every page on a license check and then hands control to the page's own setup. On a first
 * request, Page_Load runs Lp, then the init_page hook that subclasses override, then step_copy. On
 * a postback it runs step_inc instead. Lp and MessageNum both go through one VmApp that all pages
 * share through Application state. Lp either writes a script fragment into License or redirects to
 * the trial page. MessageNum lets an add through when Lp0 passes, and otherwise falls back to
 * within_limit.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Reflection;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls ;
using IXRANEX;

namespace VmDrivingTest {
	public class common0 : base1 {

		protected int		 	SYS_INFO			=	DRT_INFO ;
		string appstr	=	"VM Driving Test";

		void Page_Load() {
			if(!IsPostBack){
				if(!Lp())
					return ;
				init_page();
				step_copy();
			}
			else
				step_inc();
		}

		protected virtual void init_page()	{	}
		protected bool MessageNum(int Num){
			VmApp theapp = GetApp();
			if(theapp.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
				return true;
			return within_limit(Num);
		}
		protected bool Lp(){
			VmApp theapp = GetApp();
			if(theapp.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)){
				DateTime dt = DateTime.Now;
				// Whole minutes since dt0: ticks are 100 ns, so /10000 gives ms, /1000 gives s and
				// /60 gives min. For example, 12,000,000,000 ticks gives 20 minutes.
				long d	=	(dt.Ticks-dt0.Ticks)/10000/1000/60;
				// A non-empty message from VmApp is emitted as the license text; otherwise the
				// script reports the module name, the elapsed minutes T and a trial license.
				if(theapp.get_Msg().Length > 0)
					License = "<Script language=JavaScript>License='" + theapp.get_Msg()+"'</Script>";
				else
					License = "<Script language=JavaScript>Module='" + appstr + "';T=" + d.ToString() + ";License='Trial'</Script>";
				return true;
			}
			else{
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
		}
		/// <summary>
		/// Static, so it is set once when the class is first initialized and is shared by every
		/// request in the process.
		/// </summary>
		static DateTime dt0 = DateTime.Now;
		VmApp GetApp(){
			// The instance is created on the first request and kept under the appstr key, so every
			// page that derives from common0 reuses it.
			if(Application[appstr] == null)
				Application[appstr] = new VmApp();
			return (VmApp)Application[appstr];
		}
	}

	public sealed class VmApp : VmObject {
		/// <summary>
		/// Static buffers shared by all VmApp instances; each constructor call refills all three
		/// with fresh random bytes before passing them to first.
		/// </summary>
		static byte[] b = new byte[256], p = new byte[256], q = new byte[256];
		static string company = "";
		public string AssemblyName;
		public VmApp(){
			AssemblyName = "";
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			string dllname = System.Web.HttpRuntime.BinDirectory + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";
			System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create() ;
			rng.GetBytes(b); rng.GetBytes(p); rng.GetBytes(q);
			first(dllname, b, p, q) ;
			company = base._company;
		}
		public bool Lp(string name){
			// Fails whenever the caller's assembly name differs from the one captured at
			// construction; otherwise the result comes from Loop2.
			if(AssemblyName.CompareTo(name) != 0) return false;
			return Loop2(b, p, q);
		}
		public bool Lp0(string name){
			if(AssemblyName.CompareTo(name) != 0) return false;
            return Loop0(b, p, q);
		}
		public string get_Msg() => company;
	}
}
