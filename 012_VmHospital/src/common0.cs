/*
 * Page base class that resolves per-user records and license state for VM Hospital pages. The
 * user's data table is named by the second ';'-separated part of the identity name, and rows are
 * picked by the numeric ID query parameter. GetInfo returns a row's decoded text, and
 * CheckLinkAccess confirms the current page matches the row's stored link. CheckLicense validates
 * this assembly through a VmApp held in Application state.
 */
using System;
using System.Data;
using System.Reflection;
using System.Data.OleDb;
using System.Web;


namespace VmHospital
{
    public class common0 : IXRANEX.base0
    {
        /// <summary>
        /// Set once per app domain and used by CheckLicense to count minutes of uptime.
        /// </summary>
        static DateTime dt0 = DateTime.Now;
        string appstr="VM Hospital";

        protected string GetInfo()
        {
            string s="0";
            string id=Request.QueryString["ID"];
            long idNum;
            // A non-numeric ID returns "0" without any query, and only parsed digits reach the
            // SQL.
            if (!long.TryParse(id, out idNum)) return s;
            OleDbConnection oDBcon1 = new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string sTable="[" ;
            // The identity name must contain a ';', and ']' is doubled so the name stays one
            // bracketed identifier.
            sTable+=User.Identity.Name.Split(new char[] {';'})[1].Replace("]","]]");
            sTable+="]";

            DataTable dt=GetTable("select Information from " + sTable +" Where ID=" + idNum,oDBcon1);
            if (dt.Rows.Count>0)
            {
                // A cast failure, such as a null Information value, keeps the "0" result.
                try{
                    s=HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
                }
                catch(Exception ){
                }
            }
            return s;
        }



        protected bool CheckLinkAccess()
        {
            OleDbConnection oDBcon1 = new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string sTable="[" ;
            sTable+=User.Identity.Name.Split(new char[] {';'})[1].Replace("]","]]");
            sTable+="]";

            DataTable dt=null;
            long idNum;
            if (long.TryParse(Request.QueryString["ID"], out idNum))
                dt=GetTable("select Link from " + sTable +" Where ID=" + idNum,oDBcon1);

            if (dt!=null && dt.Rows.Count>0)
            {
                string path=Request.Path;
                string link=(string)dt.Rows[0][0];
                // Compares the upper-cased text from "APPLICATIONS" up to ".ASPX";
                // "/h/Applications/Lab/View.aspx" yields "APPLICATIONS/LAB/VIEW".
                string upper=path.ToUpper();
                int p1 = upper.IndexOf("APPLICATIONS");
                int p2 = upper.IndexOf(".ASPX");
                string requestPage=upper.Substring(p1,p2-p1);
                upper=link.ToUpper();
                p1 = upper.IndexOf("APPLICATIONS");
                p2= upper.IndexOf(".ASPX");
                string linkPage=upper.Substring(p1,p2-p1);
                if (requestPage==linkPage) return true;
            }
            // A bad ID, a missing row or a page mismatch all lead here.
            Response.Redirect("error.htm");
            return false;
        }



        protected bool CheckLicense()
        {

            VmApp oApp=GetApp();
            if (oApp.ValidateAssembly(Assembly.GetExecutingAssembly().GetName().Name))
            {
                DateTime d2=DateTime.Now;
                // Ticks are 100 ns, so 54,000,000,000 ticks give 90 minutes.
                long d3=(d2.Ticks-dt0.Ticks)/10000/1000/60;
                if (oApp.Msg.Length>0) License="<Script language=JavaScript>License='"+ oApp.Msg + "'</Script>";
                else License="<Script language=JavaScript>Module='"+appstr + "'"+";T=" +
                    d3 + ";License='Trial'</Script>";
                return true;
            }
            else
            {
                Response.Redirect(Request.ApplicationPath +"/logging/trial.aspx?app="+appstr );
                return false;
            }

        }

        private VmApp GetApp()
        {
            VmApp oApp;
            // One VmApp is created lazily and shared by every request.
            if (Application[appstr]==null) Application[appstr]=new VmApp();
            oApp=(VmApp)Application[appstr];
            return oApp;
        }
    }
}
