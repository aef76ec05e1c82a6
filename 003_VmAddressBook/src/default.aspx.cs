/*
 * Holds the application's licence state, built once and shared through application state. The
 * constructor records the assembly name, fills three static 256-byte arrays with random bytes, and
 * passes them with the path of the assembly's dll to first. Lp and Lp0 refuse any other name and
 * otherwise delegate to Loop2 and Loop0 with the same arrays.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;
using IXRANEX;

namespace VmAddressBook
{
	public sealed class VmApp : VmObject
	{
		public string AssemblyName;

		public VmApp()
		{
			AssemblyName="";
			AssemblyName=  Assembly.GetExecutingAssembly().GetName().Name ;
			// The path is the application's bin directory plus the assembly name and ".dll".
			string param=HttpRuntime.BinDirectory + Assembly.GetExecutingAssembly().GetName().Name + ".dll";
			Random r=new Random();
			// The arrays are static, so a second VmApp refills the arrays that the first one also
			// uses.
			r.NextBytes(b);
			r.NextBytes(p);
			r.NextBytes(q);
			first(param,b,p,q); 
			// company is static and returned by get_Msg; an empty value makes common0 write the
			// trial script.
			company=_company;
		}
		private static byte[] b=new byte[256];
		private static byte[] p=new byte[256];
		private static byte[] q=new byte[256];
		private static string company="";

		public bool Lp(string name)
		{
			// CompareTo returns 0 only for an equal name, and any other name fails.
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop2(b,p,q);
		}
		
		public bool Lp0(string name)
		{
			if (AssemblyName.CompareTo(name)!=0) return false;
			return Loop0(b,p,q);
		}

		public string get_Msg()
		{
			return company;
		}

	}

}
