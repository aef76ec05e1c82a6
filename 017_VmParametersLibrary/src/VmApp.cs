using System;
using System.Web;
using System.Reflection;
using IXRANEX;

namespace VmParametersLibrary
{
	/// <summary>
	/// Application-wide licence state.
	/// </summary>
	public sealed class VmApp : IXRANEX.VmObject
	{	
		/// <summary>
		/// The three arrays are static, so every instance shares them, and each new VmApp
		/// overwrites them.
		/// </summary>
		private static byte [] mi=new byte [256];
		private static byte [] pm=new byte [256];
		private static byte [] qm=new byte [256];
		private static string company="";
		/// <summary>
		/// Constructor
		/// </summary>
		public VmApp()
		{
			AssemblyName="";
			//Set Path for looking for license 
			string path=System.Web.HttpRuntime.BinDirectory;
			path+=Assembly.GetExecutingAssembly().GetName().Name + ".dll";
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
			//Setting arguments
			System.Security.Cryptography.RandomNumberGenerator rand=System.Security.Cryptography.RandomNumberGenerator.Create();
			// Each construction fills all three arrays with fresh random bytes before they are
			// passed to first, Lp and Lp0.
			rand.GetBytes(mi);rand.GetBytes(pm);rand.GetBytes(qm);
			//Get info
			first(path,mi,pm,qm);company=_company;		
		}
		/// <summary>
		/// security
		/// if path==this path then can run else cannot
		/// </summary>
		public bool Lp( string  name)
		{
			//check if dl is in this place(exe)
			if (AssemblyName.CompareTo(name)!=0)return false;
			// Any name other than this assembly's own name returns false before Loop2 runs.
			return Loop2(mi,pm,qm);
		}
		public bool Lp0( string  name)
		{
			//check if dl is in this place(exe)
			if (AssemblyName.CompareTo(name)!=0)return false;
			return Loop0(mi,pm,qm);
		}
		public string Msg
		{
			// company is static, so Msg returns the value taken by the most recently built
			// instance.
			get{return company;}
		}
		public  string AssemblyName;
	}
}
