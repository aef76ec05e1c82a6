/*
 * Base page for the customer pages. On a first request Page_Load runs Lp, and only if Lp passes
 * does it call init_page (which subclasses override) and then step_copy; a postback runs only
 * step_inc. Lp and MessageNum both use one VmApp kept in Application state under appstr. Lp either
 * writes a script into License or redirects to the trial page.
 */
using System;
using System.Reflection;
using System.Web;
namespace VmCustomer
{
	public class common0 : IXRANEX.base1 
	{
		/// <summary>
		/// Static, so it is set once when the type is first used, and the minutes count runs from
		/// then for every request in the process.
		/// </summary>
		private static DateTime dt0 = DateTime.Now;
		private string appstr="Vm Customer";

		private void Page_Load() 
		{
			if(!IsPostBack)
			{
				// A false result means a redirect has already been issued, so page setup is
				// skipped.
				if(!Lp())return;
				init_page();
				step_copy(); 
			}
			else 			
				step_inc();
		}
		
		protected virtual void init_page()
		{
		}
		protected bool MessageNum(int Num)
		{
			VmApp vmApp=GetApp();
		
			// When Lp0 passes, the Num limit is not consulted.
			if(vmApp.Lp0(Assembly.GetExecutingAssembly().GetName().Name))
				return true;
		
			return within_limit(Num);
		}

		protected bool Lp()
		{	
			VmApp vmApp=GetApp();
		
			if(vmApp.Lp(Assembly.GetExecutingAssembly().GetName().Name))
			{
				//trial 
				DateTime dtNow=DateTime.Now;
				// Ticks are 100 ns, so one minute is 600,000,000 ticks; a 90-second gap truncates
				// to 1.
				long minutes=(dtNow.Ticks-dt0.Ticks)/(10000L*1000L*60L);
				// A non-empty Msg takes the place of the module name and minute count.
				if(vmApp.Msg.Length>0)License="<Script language=JavaScript>License='"+vmApp.Msg+"'</Script>";
				else License="<Script language=JavaScript>Module='"+appstr+"';T="+minutes+";License='Trial'</Script>";
				return true;
			}
			else
			{	
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
		} 

		private VmApp GetApp()
		{
			// Created lazily, so each later call returns the same instance.
			if(Application[appstr]==null)Application[appstr]=new VmApp();
			return (VmApp)Application[appstr];
		}


	}

	public sealed class VmApp : IXRANEX.VmObject
	{
		private static byte[] b=new byte[256];
		private static byte[] p=new byte[256];
		private static byte[] q=new byte[256];
		private static string company="";

		public string AssemblyName="";	

		/// <summary>
		/// The three buffers are static, so each construction refills the ones shared by all
		/// instances before passing them to first.
		/// </summary>
		public VmApp()
		{
			AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;
			string path=HttpRuntime.BinDirectory+Assembly.GetExecutingAssembly().GetName().Name+".dll";
			Random rand=new Random();
			rand.NextBytes(b);rand.NextBytes(p);rand.NextBytes(q);
			first(path,b,p,q);
			company=_company;
		}
	
		public bool Lp(string name)
		{
			// A name that differs from this assembly's name fails the check before the buffers are
			// used.
			if(AssemblyName.CompareTo(name)!=0)return false;
			return Loop2(b,p,q);
		}

		public bool Lp0(string name)
		{
			if(AssemblyName.CompareTo(name)!=0)return false;
			return Loop0(b,p,q);
		}

		public string Msg
		{
			get{return company;} 
		}		
	}
}
