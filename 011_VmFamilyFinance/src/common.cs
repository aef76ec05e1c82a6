/*
 * Runs a gate check on the first request of every page derived from common0, then lets the page
 * initialise. Page_Load calls Lp, which asks one VmApp shared through Application state to check
 * this assembly. On success Lp writes a script snippet into License and the page runs init_page
 * and then step_copy. On failure it redirects to the trial page and nothing else runs. Postbacks
 * skip the check and only call step_inc.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRANEX;

namespace VmFamilyFinance
{
	public class common0 : base1
	{
		protected int SYS_INFO = FMF_INFO;
		private string appstr="VM Family Finance";
		/// <summary>
		/// Static, so it is set once when the type first loads and is shared by all pages; Lp
		/// measures elapsed minutes from it.
		/// </summary>
		static DateTime dt0=DateTime.Now;

		private void Page_Load()
		{
			// Put user code to initialize the page here
			if(!IsPostBack){
				// Returning here keeps init_page and step_copy from running after the redirect.
				if(!Lp()) return;
				init_page();
				step_copy();
			}else step_inc();
		}

		virtual protected void init_page()
		{
		}
		protected bool MessageNum(int Num)
		{
			// If Lp0 fails, the answer comes from within_limit(Num); callers pass 100.
			VmApp app=GetApp();

			if (app.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
			{
				return true;
			}
			else
				return within_limit(Num);
		}
		protected bool Lp()
		{
			VmApp app=GetApp();

			if (app.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
			{
				DateTime dt=DateTime.Now;
				// Ticks are 100 ns units, so dividing by 10000, 1000 and 60 gives whole minutes;
				// 90 minutes is 54,000,000,000 ticks, which gives 90.
				long f=(dt.Ticks-dt0.Ticks)/10000/1000/60;
				if(app.Msg.Length>0) License="<Script language=JavaScript>License='"+app.Msg+"'</Script>";
				else				License="<Script language=JavaScript>Module='"+appstr+"';T="+f.ToString()+";License='Trial'</Script>";
				return true;
			}
			else
			{
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
		}
		private VmApp GetApp() 
		{
			// The single instance lives in Application state, so every request shares it and the
			// byte arrays it filled.
			if (Application[appstr]==null)Application[appstr]=new VmApp();

			return (VmApp) Application[appstr]; 
		}
	}
	public sealed class VmApp : VmObject
	{
		public string AssemblyName;
		/// <summary>
		/// These arrays are static, so each new VmApp refills the same three arrays with fresh
		/// random bytes before calling first.
		/// </summary>
		static byte [] b=new byte[256];
		static byte [] p=new byte[256];
		static byte [] q=new byte[256];
		static string company="";
		public VmApp():base(){
			AssemblyName="";
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			string file = HttpRuntime.BinDirectory+ System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";
			
			Random	rd=new Random();
			rd.NextBytes(b);
			rd.NextBytes(p);
			rd.NextBytes(q);
			first(file,b,p,q);
			company=_company;
		}
		public bool Lp(string name)
		{
			// Any other assembly name fails without calling Loop2.
			if (AssemblyName.CompareTo(name)!=0) return false; 
			return Loop2(b,p,q);
		}
		public bool Lp0(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false; 
			return Loop0(b,p,q);
		}
		public string Msg{get{return company;}}
	}
}
