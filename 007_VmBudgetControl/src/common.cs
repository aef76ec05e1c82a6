/*
 * Gates the module's pages behind a license check and gives page subclasses a fixed load order.
 * VmApp fills three shared random 256-byte buffers, passes them with the DLL path to first, and
 * reuses them in every later Loop2 or Loop0 call. common0 caches one VmApp per application in
 * Application state. On a non-postback request it runs Lp before init_page and step_copy.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRANEX;

namespace VmBudgetControl
{
	/// <summary>
	///	The base class of VmBudgetControl
	/// </summary>
	#region VmApp
	public sealed class VmApp : IXRANEX.VmObject
	{
		public string AssemblyName = "";

		public VmApp()
		{
			AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
			string AssemblyPath = HttpRuntime.BinDirectory + 
				Assembly.GetExecutingAssembly().GetName().Name + ".dll";

			// generate password at random
			using (System.Security.Cryptography.RNGCryptoServiceProvider r = new System.Security.Cryptography.RNGCryptoServiceProvider())
			{
				// The buffers are static, so each construction refills them for every instance;
				// GetApp normally builds only one VmApp per application.
				r.GetBytes(b);
				r.GetBytes(p);
				r.GetBytes(q);
			}

			first(AssemblyPath,b,p,q);
			// company is static and read through Msg; an empty value makes common0.Lp write the
			// trial script instead of the license one.
			company = _company;
		}

		public bool Lp(String name)
		{
			// Any name that does not compare equal to this assembly's name fails here, before
			// Loop2 is reached; Lp0 applies the same rule before Loop0.
			if (AssemblyName.CompareTo(name) != 0)
				return false;
			return Loop2(b,p,q);    // license and time out control
		}

        public bool Lp0(String name)
        {
	        if (AssemblyName.CompareTo(name) != 0)
    		    return false;
            return Loop0(b, p, q);
        }

		public String Msg
		{
			get
			{
				return company;
			}
		}

		static byte[] b = new byte[256];
		static byte[] p = new byte[256];
		static byte[] q = new byte[256];
		static String company = "";
	}

	#endregion

	// common base class
	public class common0 : base1
	{

        private void Page_Load()
        {
            if (!IsPostBack)
            {
                if (!Lp())
                    return;

                init_page();
                step_copy();
            }
            else
                step_inc();
        }

        virtual protected void init_page ()
        {}

        protected bool MessageNum(int Num)
        {
            VmApp vmapp = GetApp();
            if (vmapp.Lp0(Assembly.GetExecutingAssembly().GetName().Name))
                return true;    // typed password at first
            return within_limit(Num);
        }

        /// <summary>
        /// Static, so it is set once when the type is first used and shared by every page in the
        /// app domain; the trial minutes are counted from here.
        /// </summary>
        static DateTime dt0 = DateTime.Now;		// it's used for trying

        // License and time out control
        protected bool Lp()
        {
            VmApp vmapp = GetApp();

            if (vmapp.Lp(Assembly.GetExecutingAssembly().GetName().Name))
            {
                DateTime dt1 = DateTime.Now;
                // Ticks are 100 ns units: /10000 gives ms, /1000 seconds, /60 whole minutes, e.g.
                // 54,000,000,000 ticks become 90.
                long i = (dt1.Ticks - dt0.Ticks)/10000/1000/60;	// unit is minute
                if (vmapp.Msg.Length > 0)
                    License = "<Script language=JavaScript>License='" + vmapp.Msg + "'</Script>";
                else
                    License = "<Script language=JavaScript>Module='" + appstr + "';T=" + i.ToString() + ";" + 
                        "License='Trial'</Script>";
                return true;
            }

            // Redirect the system to the trial page
            Response.Redirect(Request.ApplicationPath + "/logging/trial.aspx?app=" + appstr);
            return false;
        }

        VmApp GetApp()
        {
            // appstr is both the cache key here and the app and Module value written into the
            // trial URL and script.
            if (Application[appstr] == null)
                Application[appstr] = new VmApp();

            return (VmApp)Application[appstr];
        }

        protected int SYS_INFO = 101250;
        string appstr = "VM Budget Control";
    }

}
