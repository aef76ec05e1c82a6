/*
 * Runs the licence gate for bed-booking pages: a first load asks the application's one cached
 * VmApp whether the module is licensed, writes a script into License, then runs init_page and
 * step_copy, while a refusal redirects to the trial page; postbacks skip the check and call
 * step_inc.
 */
using System;
using System.Web;

// Missing from the folder (options.cs, tool.roster.view.cs derive from it): the gate and page
// steps of every other module's common0 (as 018_VmPatientInformation/src/common0.cs).
namespace VmBedBooking
{
	public class common0 : IXRANEX.base1
	{
		private static DateTime dt0 = DateTime.Now;
		private string appstr = "VM Bed Booking";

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

		protected bool Lp()
		{
			VmApp oApp;
			oApp = GetApp();
			if (oApp.Lp("VmBedBooking")==true)
			{
				long m;
				// dt0 is static, so this counts whole minutes since the class was first used in
				// the application domain, not since the request: 54,000,000,000 ticks of 100 ns
				// give 5,400,000 ms, 5,400 s and 90 minutes.
				m = (System.DateTime.Now.Ticks - dt0.Ticks) / 10000 / 1000 / 60;//minute

				// A non-empty licensed company name goes into the script; an empty one marks a
				// trial and sends the module name and minute count instead.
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

		private VmApp GetApp()
		{
			if (Application[appstr]==null)
				Application[appstr] = new VmApp();
			return (VmApp) Application[appstr];
		}
	}

	public sealed class VmApp : IXRANEX.VmObject
	{
		private static byte[] b = new byte[256];
		private static byte[] p = new byte[256];
		private static byte[] q = new byte[256];
		private static string company = "";
		public string AssemblyName;

		public VmApp()
		{
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			string dllname = System.Web.HttpRuntime.BinDirectory + AssemblyName + ".dll";
			System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
			r.GetBytes(b);
			r.GetBytes(p);
			r.GetBytes(q);
			// The buffers are static, so every new VmApp refills the same arrays that Lp later
			// passes to Loop2.
			first(dllname, b, p, q);
			company = base._company;
		}

		public bool Lp(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b, p, q);
		}

		public string get_Msg()
		{
			return company;
		}
	}
}

// Named by the usings of options.cs and tool.roster.view.cs, defined nowhere; nothing from them is used.
namespace ASP.util { }
namespace Vm1 { }
