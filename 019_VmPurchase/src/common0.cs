/*
 * Base page for the module. A first load must pass the licence check before init_page and
 * step_copy run, and postbacks only run step_inc. One VmApp is cached in Application state under
 * the module name.
 */
using System;
using IXRANEX ;

namespace VmPurchase
{
	public class common0 : base1
	{
		static DateTime dt0=DateTime.Now;
		string appstr="VM Buy";

		void Page_Load()
		{
			if (!IsPostBack)
			{
				if (!Lp()) return ;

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
			VmApp v=GetApp();
			if (v.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)) return true;

			return within_limit(Num);
		}

		protected bool Lp()
		{
			VmApp v=GetApp();

			if (v.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
			{
				DateTime now=DateTime.Now;
				// Whole minutes since dt0, which is set once when the class is first used. For
				// example, 1,200,000,000 ticks / 10000 / 1000 / 60 = 2.
				long t=(now.Ticks-dt0.Ticks)/10000/1000/60;
				if (v.Msg.Length>0)
					License="<Script language=JavaScript>License='"+v.Msg+"'</Script>";
				else
					License="<Script language=JavaScript>Module='"+appstr+"';T="+t.ToString()+";License='Trial'</Script>";

				return true;
			}
			else 
			{
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
		}

		VmApp GetApp()
		{
			if (Application[appstr]==null)
				Application[appstr]=new VmApp();
			return (VmApp)Application[appstr];
		}
	}
}
