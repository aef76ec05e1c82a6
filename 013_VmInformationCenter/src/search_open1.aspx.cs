/*
 * Read-only view of one record. On first load it fetches the row for the ID query value. When
 * match_pw accepts the PW query value against PWView, it shows the title, keyword and information,
 * decoded from HTML. step_copy runs when no row matches, but not after a failed password check.
 */
using System;

namespace VmInformationCenter
{		
    public class search_open1 : common0
    {
        void Page_Load()
        {
            if (!IsPostBack)
            {
                if (!EnsureLicensed())  return;
                int id_value;
                int.TryParse(System.Web.HttpContext.Current.Request.QueryString["ID"], out id_value);
                System.Data.DataTable dt = get_table("select * from " + TableName() + " Where ID=" + id_value.ToString());
                if (dt.Rows.Count > 0)
                {
                    if (!match_pw(System.Web.HttpContext.Current.Request.QueryString["PW"], dt.Rows[0]["PWView"]))	return;

                    // Each field has its own try, so a null column skips only that box.
                    try
                    {
                        set_textbox("Title", System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Title"]));
                    }
                    catch (System.Exception) { }
			
                    try
                    {
                        set_textbox("DirectoryTree", System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Keyword"]));
                    }
                    catch (System.Exception) { }
			
                    try
                    {
                        set_textbox("Information", System.Web.HttpUtility.HtmlDecode((String)dt.Rows[0]["Information"]));
                    }
                    catch (System.Exception) { }
                }
                step_copy();
            }            
        }
    }	
}
