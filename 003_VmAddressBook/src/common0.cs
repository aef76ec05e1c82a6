/*
 * Gates every page of the address book behind a licence check and writes a small script block that
 * reports the licence or the trial state. On the first request, Page_Load runs Lp, then init_page,
 * then step_copy, and postbacks only run step_inc. Lp and MessageNum share one VmApp per
 * application, which GetApp creates on first use.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;	
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;
using IXRANEX;

namespace VmAddressBook
{
	public class common0 : IXRANEX.base1
	{
		/// <summary>
		/// Static, so it is set once when the type is first used; the trial minutes are measured
		/// from then.
		/// </summary>
		private static DateTime dt0=DateTime.Now ;
		protected int SYS_INFO=100651 ;
		private string appstr="Vm Address Book";
		/// <summary>
		/// If Lp fails, the response has already been redirected, so init_page and step_copy are
		/// skipped.
		/// </summary>
		private void Page_Load()
		{
			if (!IsPostBack)
			{
        if (!Lp()) return;			
				init_page();
				step_copy();
			}else step_inc();
	  }
		protected virtual void init_page(){}

		protected bool MessageNum(int Num)
		{
			VmApp v=GetApp();
			// A passing Lp0 lifts the limit; otherwise within_limit decides against Num.
			if (v.Lp0(Assembly.GetExecutingAssembly().GetName().Name )) return true;
			return within_limit(Num);
		}

		protected bool Lp()
		{
			VmApp v=GetApp();
			if (v.Lp(Assembly.GetExecutingAssembly().GetName().Name ))
			{
				DateTime dt1=DateTime.Now ;
				// Ticks are 100 ns, so dividing by 10000, 1000 and 60 gives whole minutes; e.g.
				// 5,400,000,000 ticks gives 9.
				long t=(dt1.Ticks-dt0.Ticks)/10000/1000/60;
				// A non-empty message from VmApp replaces the trial script entirely.
				if (v.get_Msg().Length>0)
					License="<Script language=JavaScript>License='"+v.get_Msg()+"'</Script>";
				else
			  License="<Script language=JavaScript>Module='"+appstr+"';T="+t+";License='Trial'</Script>";

				return true ;
			}else 
			{
				Response.Redirect (Request.ApplicationPath +"/logging/trial.aspx?app="+appstr);
				return false;
			}
		}
		private VmApp GetApp()
		{
			// The VmApp is kept in application state under appstr, so all requests of the
			// application reuse it.
			if (Application[appstr] ==null)
				Application[appstr]=new VmApp ();
			return (VmApp) Application[appstr];
		}
	}

	
}
