/*
 * Base page for the module: a first load runs Lp, then init_page and step_copy, and a postback
 * runs step_inc. One VmApp is kept in Application state under the module title.
 */
namespace VmScoringInformation
{
  using System; 
  using System.Reflection;
  using IXRANEX;

  public class common0:base1
  {		 
	private static DateTime dt0=DateTime.Now;
	protected int SYS_INFO=100353;
	string appstr="VM Scoring Information";

	void Page_Load()
	{
		if(!IsPostBack)
		{
         	if(!Lp()) return;
            init_page();
			step_copy();
		}
		else step_inc();
	}

	protected virtual void init_page(){}
	protected bool MessageNum(int Num)
	{		
		VmApp app=GetApp(); 		
		if(app.Lp0(Assembly.GetExecutingAssembly().GetName().Name)) 
			return true;
		else return within_limit(Num);
	}

	protected bool Lp()
	{
		VmApp app=GetApp(); 		
     	if(app.Lp(Assembly.GetExecutingAssembly().GetName().Name))
		{
	        DateTime dt=DateTime.Now;
	        // Whole minutes since dt0, which is set once per process; ticks are 100 ns, so
	        // 6,000,000,000 ticks gives 10.
	        long T=(dt.Ticks-dt0.Ticks)/10000/1000/60;
			if(app.get_Msg().Length>0) License="<Script language=JavaScript>License='"+app.get_Msg()+"'</Script>";
			else License="<Script language=JavaScript>Module='"+appstr+"';T="+T+";License='Trial'</Script>";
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
		if(Application[appstr]==null) Application[appstr]=new VmApp();
		return (VmApp)Application[appstr];
	}
  }
}
