/*
 * Lp fetches the one VmApp kept in application state under "VM IO Server", creating it on first
 * use, and asks it Lp with this assembly's name. On success it sets License to a script with
 * either the VmApp message or a trial marker carrying the minutes since dt0. On failure it
 * redirects the current request to the trial page, if there is a request, and returns false.
 */
using System;
using VmIOServices;
namespace VmIOServices
{
	public class common0:IXRANEX.base1
	{
		static DateTime dt0        = DateTime.Now;
        string          appstr     = "VM IO Server";
		protected bool Lp(System.Web.HttpApplication HttpApp)
		{
			VmApp app=GetApp(HttpApp);
            if(app.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
            {
				DateTime dt1 = DateTime.Now;
				// Ticks are 100 ns, so dividing by 10000, 1000 and 60 gives whole minutes;
				// 54,000,000,000 ticks give 90.
				long     t   = (dt1.Ticks-dt0.Ticks)/10000/1000/60;
				if(app.Msg.Length>0)
					License="<Script language=JavaScript>License='"+app.Msg+"'</Script>";
				else
					License="<Script language=JavaScript>Module='"+appstr+"';T="+t+";License='Trial'</Script>";
				return true;
            }
			else
			{ 
				// Threads without an HTTP request, such as ControllerClient's routing thread, skip
				// the redirect and just get false.
				if(System.Web.HttpContext.Current!=null) Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr); 
				return false; 
			}
		}
		private VmApp GetApp(System.Web.HttpApplication HttpApp)
		{
			if(HttpApp.Application[appstr]==null) HttpApp.Application[appstr]=new VmApp();
			return (VmApp)HttpApp.Application[appstr];
		}
	}
}
