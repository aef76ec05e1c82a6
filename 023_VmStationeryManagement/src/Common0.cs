/*
 * On the first request for a page, checks the license through a shared VmApp. Only if it passes
 * does it run the overridable init_page and then step_copy; postbacks run step_inc instead. GetApp
 * keeps one VmApp in Application state under appstr, so every page and request share it. VmApp
 * fills three 256-byte arrays with random bytes and passes them, with its own dll path, to
 * first(). Later it hands the same arrays to Loop2 or Loop0, but only once the caller's assembly
 * name matches its own.
 */
using System;
using IXRANEX;

namespace VmStationeryManagement
{
 public class common0 : IXRANEX.base1
 {
	private static DateTime dt0=DateTime.Now;     
	protected int SYS_INFO=100452;
	private string appstr="VM Stationery Management";

	private void Page_Load(){
		if(!this.IsPostBack){
			if(Lp()){
			init_page();
			this.step_copy();
			}
			}
		else  // not first time during UpDownList reload
			 this.step_inc();
	}

	protected virtual void init_page(){}	
    
    protected bool MessageNum(int Num)// return current_number<Num
    { 
           VmApp va=GetApp();
            if(va.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name))           
                return true;
            else
                return this.within_limit(Num);
    }

	protected bool Lp(){ // Licensing
			VmApp app=(VmApp)GetApp();
			if(app.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)){//OK                
				DateTime dt=DateTime.Now;				
				// Ticks are 100 ns units, so /10000 gives milliseconds, /1000 seconds and /60
				// whole minutes since dt0 was set at type load. For example, 90 seconds is
				// 900,000,000 ticks and yields 1.
				long t=(dt.Ticks-dt0.Ticks)/10000/1000/60;
				if(app.Msg.Length>0) this.License="<Script language=JavaScript>License='"+app.Msg+"'</Script>";
				else this.License="<Script language=JavaScript>Module='"+appstr+"';T="+t.ToString()+";License='Trial'</Script>";
				
				return true;
				}
			else{ // Trial Expired
				// Returning false keeps Page_Load from calling init_page after the redirect.
				Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
				return false;
			}
	}
 	
	private VmApp GetApp()
	{
		if(Application[appstr]==null)Application[appstr]=new VmApp();
		return (VmApp)Application[appstr];
	}
    }


 public sealed class VmApp : IXRANEX.VmObject
 {
   /// <summary>
   /// These arrays are static, so each new VmApp refills them, and the bytes in use are those of
   /// the latest instance.
   /// </summary>
   private static byte[] b=new byte[256];
   private static byte[] p=new byte[256];
   private static byte[] q=new byte[256];

   public  string AssemblyName;
   private static string company="";

   public VmApp()
   {
       AssemblyName="";
       AssemblyName=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
     
       string path=System.Web.HttpRuntime.BinDirectory+System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";
       Random r=new Random();r.NextBytes(b);r.NextBytes(p);r.NextBytes(q);
       first(path,b,p,q);
       company=this._company;
   }      
   
   public bool Lp(string name)
	{
          if(AssemblyName.CompareTo(name)!=0)return false;
          else return Loop2(b,p,q);
	}
    public bool Lp0(string name)
	{
          if(AssemblyName.CompareTo(name)!=0)return false;
          else return Loop0(b,p,q);
	}
	

   public string Msg
               {
                    get{ return company;       }
               }
 }
}
