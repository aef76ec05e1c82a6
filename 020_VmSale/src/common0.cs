/*
 * Runs a check before any first-request setup of pages derived from common0. On a first request
 * Page_Load calls Lp, which gets or creates one VmApp kept in Application state under appstr and
 * passes it the executing assembly's name. On success Lp writes a script block into License, and
 * then init_page and step_copy run; otherwise it redirects to the trial page and stops. Postbacks
 * skip the check and only call step_inc.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRANEX;

namespace VmSale
{
	public class common0 : base1
	{
		private void Page_Load()
		{
			if (!IsPostBack)
			{
				if (!Lp()) return;
				init_page();
				step_copy();
			}
			else
			{
				step_inc();
			}
		}
		protected virtual void init_page() {}

		private static DateTime dt0 = DateTime.Now;
		private string appstr = "VM Sell";

		protected bool MessageNum(int Num)
		{
			VmApp app=GetApp();
			if (app.Lp0(Assembly.GetExecutingAssembly().GetName().Name)) return true;
			return within_limit(Num);
		}
		protected bool Lp()
		{
			VmApp app=GetApp();
			if (app.Lp(Assembly.GetExecutingAssembly().GetName().Name)) 
			{
				DateTime dt = DateTime.Now;
				// Ticks are 100 ns, so dividing by 10000, 1000 and 60 gives whole minutes since
				// dt0 was set; for example, 5400 seconds gives 90.
				long tb = (dt.Ticks - dt0.Ticks) / 10000 / 1000 / 60;
				if (app.Msg.Length > 0)
					License="<Script language=JavaScript>License='"+app.Msg+"'</Script>";
				else
					License="<Script language=JavaScript>Module='"+appstr+"';T="+tb.ToString()+";License='Trial'</Script>";
				return true;
			} 
			else 
			{
				Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);
				return false;
			}
		}
		private VmApp GetApp()
		{
			// The shared VmApp is created on the first request for this application, and later
			// requests reuse it.
			if (Application[appstr] == null)
				Application[appstr] = new VmApp();
			return (VmApp)(Application[appstr]);
		}
	}
	public sealed class VmApp : VmObject
	{
		private static byte[] b=new byte[256];
		private static byte[] p=new byte[256];
		private static byte[] q=new byte[256];
		public string AssemblyName;
		private static string company="";

		public VmApp()
		{
			AssemblyName="";
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
			String AssemblyStr = HttpRuntime.BinDirectory + Assembly.GetExecutingAssembly().GetName().Name+".dll";
			Random rd=new Random();
			rd.NextBytes(b);
			rd.NextBytes(p);
			rd.NextBytes(q);
			first(AssemblyStr,b,p,q);
			company=_company;
		}
		public bool Lp(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b,p,q);
		}
		public bool Lp0(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop0(b,p,q);
		}
		public string Msg
		{
			get {return company;}
		}
	}
}
