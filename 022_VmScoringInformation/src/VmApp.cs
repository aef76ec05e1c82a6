/*
 * Wraps VmObject for this site: the constructor builds the path of the running assembly's DLL in
 * the bin folder, fills three 256-byte random buffers and passes them all to first. Lp and Lp0
 * return false for any other assembly name.
 */
namespace VmScoringInformation
{
  using System; 
  using System.Reflection;
  using IXRANEX;

  public sealed class VmApp : VmObject
  {
	public string AssemblyName;
	static private byte [] b=new byte[256];
	static private byte [] p=new byte[256];
	static private byte [] q=new byte[256];
	/// <summary>
	/// Static, so every VmApp shares the text the newest instance took from _company.
	/// </summary>
	static private string company="";

	public VmApp() 
	{
		AssemblyName="";
		AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
		string path=System.Web.HttpRuntime.BinDirectory+Assembly.GetExecutingAssembly().GetName().Name+".dll";	
	    Random rnd=new Random();
        rnd.NextBytes(b);
        rnd.NextBytes(p);
        rnd.NextBytes(q);
		first(path,b,p,q);
		company=this._company;
	}

	public bool Lp(string name){if(AssemblyName.CompareTo(name)!=0) return false; return Loop2(b,p,q);}
    public bool Lp0(string name){if(AssemblyName.CompareTo(name)!=0) return false; return Loop0(b,p,q);}
	public string get_Msg(){return company;}
  }

}
