/*
 * Base page for the schedule screens: the first load passes a licence check, then runs the page's
 * init_page and step_copy, while postbacks run only step_inc. A single VmApp is cached in
 * Application state under appstr, and derived pages use MessageNum and EnsureLicensed through it.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
namespace VmSchedule
{
public class common0 : IXRANEX.base1
{
	/// <summary>
	/// Set once per process when the class is first used, so T counts minutes since then, not since
	/// the request.
	/// </summary>
	static DateTime dt0 = DateTime.Now;
	string appstr="Vm Schedule";

	private void Page_Load() 
	{
		if(!IsPostBack) 
		{
			if(!EnsureLicensed())
				return;
			init_page();
			step_copy();
		} 
		else 
			step_inc();
	}


	protected virtual void init_page() {}

	protected bool MessageNum(int Num)
	{	
		VmApp app=GetApp();
		if (app.HasFullLicense(Assembly.GetExecutingAssembly().GetName().Name))
			return true;
		return within_limit(Num);
	}
	protected bool EnsureLicensed()
	{
		VmApp app=GetApp();
		if(app.IsLicensed(Assembly.GetExecutingAssembly().GetName().Name))
		{
			DateTime dtn=DateTime.Now;
			// Ticks are 100 ns, so /10000 gives ms, /1000 s and /60 minutes; 90 minutes elapsed
			// gives T=90.
			long T=(dtn.Ticks-dt0.Ticks)/10000/1000/60;
		  
			if (app.Msg.Length>0)
				License="<Script language=JavaScript>License='"+app.Msg+"'</Script>";
			else
				License="<Script language=JavaScript>Module='"+appstr+"';T="+T+";License='Trial'</Script>";
			return true;
		}
        else
                {
                   // The trial page gets the app name and the current raw URL so it can send the
                   // user back.
                   string additionalinfo = (string)Request.RawUrl;
                   Response.Redirect(Request.ApplicationPath
                   + "/logging/trial.aspx?app="
                   + appstr 
                   + "&returnurl=" + additionalinfo);
                   return false;
                }
	}
	private VmApp GetApp() 
	{
		// Created lazily and then shared by all pages and requests through Application state.
		if (Application[appstr]==null)
                        Application[appstr] = new VmApp();
                return (VmApp)Application[appstr];
	}	
}
}
