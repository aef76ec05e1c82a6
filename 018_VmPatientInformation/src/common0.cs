/*
 * Base page for the module. On the first load it checks the licence through one VmApp kept in
 * Application state, then runs the page's init_page, then step_copy. A postback calls step_inc
 * instead. Lp also emits a script block that carries either the licence text or the module name
 * and the minutes since startup; a failed check redirects to a trial page. MessageNum lets a
 * passing Lp0 check through and otherwise leaves the decision to within_limit.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for common0.
	/// </summary>
	public class common0 : IXRANEX.base1
	{
		/// <summary>
		/// This field is static, so it is set once per application domain when the type is first
		/// used. Lp measures elapsed minutes from it.
		/// </summary>
		private static DateTime dt0 = DateTime.Now;
		protected int SYS_INFO = 100950;
		private string appstr = "VM Patient Information";

		private void Page_Load()
		{
			if (IsPostBack==false)
			{
				if (Lp()==false) return;
				init_page();
				step_copy();
			}
			else
			{
				step_inc();
			}
		}
		
		protected virtual void init_page()
		{
		}
		
		protected bool MessageNum(int Num)
		{
			VmApp oApp;
			oApp = GetApp();
			if (oApp.Lp0("VmPatientInformation")) return true;
			return within_limit(Num);
		}

		protected bool Lp()
		{
			VmApp oApp;
			oApp = GetApp();
			if (oApp.Lp("VmPatientInformation")==true)
			{
				DateTime dt1;
				dt1 = System.DateTime.Now;
				long m;
				// A tick is 100 ns, so dividing by 10000 gives ms, by 1000 gives seconds and by 60
				// gives minutes. For example, 1,800,000,000 ticks gives 180,000 ms, then 180 s,
				// then 3.
				m = (dt1.Ticks - dt0.Ticks) / 10000 / 1000 / 60;//minute
				
				if (oApp.get_Msg().Length > 0)
					License = "<Script language=JavaScript>License='" + oApp.get_Msg() +"'</Script>";
				else
					License = "<Script language=JavaScript>Module='" + appstr + "';T=" + m.ToString() + ";License=\'Trial\'</Script>";
				return true;
			}
			else
			{
				Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);
				return false;
			}
		}
		
		/// <summary>
		/// Creates one shared VmApp, keyed by the module name, the first time it is asked for;
		/// later calls reuse it.
		/// </summary>
		private VmApp GetApp()
		{
			if (Application[appstr]==null)
				Application[appstr] = new VmApp(); 
			return (VmApp) Application[appstr];
		}
	}
	
	/// <summary>
	/// Its constructor fills three static 256-byte arrays with random bytes and passes them, with
	/// the DLL path, to first. Lp and Lp0 reuse those same arrays and return false when the given
	/// name differs from the executing assembly's name.
	/// </summary>
	public sealed class VmApp : IXRANEX.VmObject
	{
		private static byte[] b = new byte[256];
		private static byte[] p = new byte[256];
		private static byte[] q = new byte[256];
		private static string company = "";
		public string AssemblyName;
		
		public VmApp()
		{
			AssemblyName = "";
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			string dllname;
			dllname = System.Web.HttpRuntime.BinDirectory + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll";
			System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
			r.GetBytes(b);
			r.GetBytes(p);
			r.GetBytes(q);
			first(dllname, b, p, q);
			company = base._company;
		}
		
		public bool Lp(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b, p, q);
		}

		public bool Lp0(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop0(b, p, q);
		}
		
		public string get_Msg()
		{
			return company;
		}

	}
}
