/*
 * Wraps the inherited licence checks for this assembly. The constructor fills three random
 * 256-byte buffers and passes them, with this assembly's DLL path, to first, then caches _company.
 * Lp and Lp0 return false for any name other than this assembly's; otherwise they delegate using
 * the same buffers.
 */
using System;
using System.Reflection;
using IXRANEX;

namespace VmPurchase 
{
	public sealed class VmApp : VmObject   
	{
		static byte[] b=new Byte[256];
		static byte[] p=new Byte[256]; 
		static byte[] q=new Byte[256];

		public string AssemblyName;
		static string company="";

		public VmApp() 
		{
			AssemblyName="";
			AssemblyName=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

			string path=System.Web.HttpRuntime.BinDirectory+System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";

			System.Random rnd = new System.Random();
			rnd.NextBytes (b);   
			rnd.NextBytes (p);
			rnd.NextBytes (q);

			first(path,b,p,q);

			company=_company;
		}

		public bool Lp(string name)
		{
			if (AssemblyName.CompareTo(name)!=0)
				return false;
			return Loop2(b,p,q);
		}

		public bool Lp0(string name)
		{
			if (AssemblyName.CompareTo(name)!=0)
				return false;
			return Loop0(b,p,q);
		}

		public string Msg
		{
			get {return company;}
		}
	}
}
