/*
 * Fills three 256-byte static buffers with random bytes and passes them, with the path of this
 * assembly's DLL in the bin folder, to the base method first. Lp and Lp0 then pass the same
 * buffers to Loop2 and Loop0.
 */
using System;
using System.Reflection;

namespace VmIOServices
{
	public sealed class VmApp:IXRANEX.VmObject
	{
		  public string AssemblyName="";
		  /// <summary>
		  /// Static, so each new instance refills all three buffers for every instance.
		  /// </summary>
		  static byte[]  b=new byte[256];
		  static byte[]  p=new byte[256];
		  static byte[]  q=new byte[256];
		  static string  company="";
		  public VmApp()
		  {
			  AssemblyName=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name; 
			  string file=System.Web.HttpRuntime.BinDirectory+System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";
			  Random rand = new Random();
			  rand.NextBytes(b);
			  rand.NextBytes(p);
			  rand.NextBytes(q);
			  first(file,b,p,q);
			  company=base._company;
		  }
		  public bool Lp(string name)
		  {
			  // A name that does not compare equal to this assembly's name yields false without
			  // calling Loop2.
			  if(AssemblyName.CompareTo(name)!=0) return false; 
			  return Loop2(b,p,q);
		  }
		  public bool Lp0(string name)
		  {
			  if(AssemblyName.CompareTo(name)!=0) return false; 
			  return Loop0(b,p,q);
		  }
          public string Msg { get {return company;}}
    }
}
