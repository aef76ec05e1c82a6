/*
 * Provides the page base class that puts every page behind a license check held in one shared
 * application object. On first load, Page_Load calls Lp, which gets or creates the VmApp stored in
 * Application state. If its check passes, Lp writes a License script and the page runs init_page
 * and step_copy. Otherwise Lp redirects to the trial page and init_page is skipped. Postbacks skip
 * the check and call step_inc.
 */
using System;
using System.Web;
using System.Reflection;
using System.Security.Cryptography;
using IXRANEX;

namespace VmStockTransaction {	
    public sealed class VmApp : VmObject {
		/// <summary>
		/// Filled with random bytes by each VmApp constructor and passed with p and q to first,
		/// Loop2 and Loop0; because the arrays are static, all instances share them.
		/// </summary>
		private static byte[] 	b = new byte[256];
		private static byte[] 	p = new byte[256];
		private static byte[] 	q = new byte[256];
		private static string 	company = "";

		public string AssemblyName;

        public VmApp() {
			AssemblyName = "";
			AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			string path = HttpRuntime.BinDirectory
				+ System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll";

			Random rand = new Random();
			rand.NextBytes(b);
			rand.NextBytes(p);
			rand.NextBytes(q);
			
			first(path, b, p, q);

			company = _company;
		}

		/// <summary>
		/// Returns false without calling Loop2 when the name differs from this assembly's name.
		/// </summary>
		public bool Lp(string name) {
			if (AssemblyName.CompareTo(name) != 0)
				return false;

			return Loop2(b, p, q);
		}

		public bool Lp0(string name) {
			if (AssemblyName.CompareTo(name) != 0)
				return false;

			return Loop0(b, p, q);
		}

        public string get_Msg() {
            return company;
        }
    }

	public class common0 : base1 {
		protected int SYS_INFO = 100751;
		/// <summary>
		/// Set once per application domain, so T in the trial script counts whole minutes from
		/// then; for example, 90 minutes later it gives T=90.
		/// </summary>
		private static DateTime dt0 = DateTime.Now;
		private string appstr = "VM Stock Transaction";

		private void Page_Load(object sender, System.EventArgs e) {			
            if (!IsPostBack) {
                if (!Lp()) return;
                init_page();
                step_copy();
            }
            else
                step_inc();
		}

		protected virtual void init_page () {}

		protected bool MessageNum(int Num)
        {
            VmApp app = GetApp();
            // When Lp0 passes, no limit applies; otherwise within_limit(Num) decides.
            if( app.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name) )
                return true;
			return within_limit(Num);
        }
    
		protected bool Lp() {
			VmApp app = GetApp();
            if (app.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)) {
                DateTime dt = System.DateTime.Now;
                // Ticks are 100 ns each, so dividing by 10000, 1000 and 60 yields whole minutes.
                long l = (dt.Ticks - dt0.Ticks) / 10000 / 1000 / 60;
                if (app.get_Msg().Length > 0)
                    License = "<Script language=JavaScript>License='" + app.get_Msg() + "'</Script>";
                else
                    License = "<Script language=JavaScript>Module='" + appstr + "';T=" + l.ToString() + ";License='Trial'</Script>";
				return true;
			}
			Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);
			return false;
		}
		
		private VmApp GetApp() {			
			// One VmApp is created per application under the key appstr and reused by every page.
			if (Application[appstr] == null)
				Application[appstr] = new VmApp();
			return (VmApp)Application[appstr];
		}
	}
}
