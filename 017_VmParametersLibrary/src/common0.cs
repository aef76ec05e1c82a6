/*
 * Base for the pages. On a first request it runs the licence check and, only if that passes,
 * init_page and step_copy; postbacks go to step_inc instead. One VmApp kept in Application state
 * serves every page, and its Lp0 result also decides whether MessageNum applies a count limit.
 */
using System;
using System.Web.UI;
using System.Web;
using IXRANEX;

namespace VmParametersLibrary
{
	/// <summary>
	/// common abstract class defines framework for all pages.
	/// </summary>
	abstract public class common0 : IXRANEX.base1
	{
		#region Event Methods
		private void Page_Load()
		{
			if(!IsPostBack)
			{
				if(!Lp())return;
				init_page();
				step_copy();
			}
			else
			{
				step_inc();
			}
		}
		protected virtual void init_page()
		{
		}
		#endregion Event Methods

		private static DateTime dt0=DateTime.Now;
		/// <summary>
		/// Number of messages displayed
		/// </summary>
		protected bool MessageNum(int Num)
		{
			VmApp app=GetApp();
			// When Lp0 passes, no count limit applies; otherwise within_limit decides for Num.
			if(app.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))return true;
			return base.within_limit( Num);
		}
		protected int  SYS_INFO=100950;
		private string appstr="VM Parameters Library";
		/// <summary>
		/// security
		/// </summary>
		protected bool Lp()
		{
			VmApp app=GetApp();
			if(app.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))
			{
				DateTime dt1=DateTime.Now;
				// Ticks since dt0, which is set once when the class is first used, converted to
				// whole minutes: 54,000,000,000 ticks is 5,400 seconds, so T=90.
				long length =(dt1.Ticks-dt0.Ticks)/10000/1000/60;
				//copy right check
				if(app.Msg.Length>0)License="<Script language=JavaScript>License='" + app.Msg  +"'</Script>";
				else License="<Script language=JavaScript>Module='"+this.appstr+"';T="+length.ToString()+";License='Trial'</Script>";
				return true;
			}
			Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
			return false;
		}
		/// <summary>
		/// get current 
		/// </summary>
		/// <returns>VmApp</returns>
		private VmApp GetApp()
		{
			// The first request creates the VmApp under the appstr key, and later requests reuse
			// that same object.
			if(Application[appstr]==null)Application[appstr]=new VmApp();
			return (VmApp )Application[appstr];
		}
	}
}
