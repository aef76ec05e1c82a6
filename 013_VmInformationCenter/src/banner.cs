/*
 * Switches the signed-in user to the department named by the query values a (category) and b
 * (group). OnChange looks up the rights row of the user from get_sameas_username in VM_User and
 * the department flags in VM_Department. If reading is allowed, it reissues the sign-in cookie
 * with those flags and sets the script variables; otherwise it emits Logout=1. Postbacks only run
 * CheckTicksExpired.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace VmInformationCenter
{
public class banner : common0
{
        private void Page_Load(object s, EventArgs e)
        {

        // Only the first request changes department, and only when both query values are present.
        if ( !IsPostBack )
        {

                SetTicksHidden();

                String category = Request.QueryString["a"];
                String group = Request.QueryString["b"];

                // ';' separates the fields of the sign-in name, so a name holding it is not entered.
                if ( category != null && group != null && (category + group).IndexOf(';') < 0 ) OnChange(category, group);

        }

        else
        {

                if ( ! CheckTicksExpired() ) return;
                
        }
        }

/// <summary>
/// Returns early when CheckTicksExpired is false, so nothing is changed then.
/// </summary>
void OnChange(String category, String group)
{

if ( ! CheckTicksExpired() ) return;

String username = User.Identity.Name.Split(';')[0];

String sameas_username=get_sameas_username(username);

// When no rights row is found, the else branch at the end emits Logout=1.
DataTable dt = get_table("select * from VM_User Where Username='"+(sameas_username ?? "").Replace("'","''")+"'");

if (dt.Rows.Count>0)
{
	// Each right is either "*", which grants every department, or a value checked with is_in
	// against the category and group.
	String Read = (String)dt.Rows[0]["Read"];
	String Post = (String)dt.Rows[0]["Post"];
	String Modify = (String)dt.Rows[0]["Modify"];
	String Super = (String)dt.Rows[0]["Super"];

	String Category = category;
	String Group = group;
	String Department = category+" "+group;

	OleDbCommand dcmd=new OleDbCommand("select Type, GroupProtect, IndividualProtect from VM_Department where Category=? AND [Department]=?",GetCnn());
	dcmd.Parameters.Add("",OleDbType.VarWChar).Value=Category;
	dcmd.Parameters.Add("",OleDbType.VarWChar).Value=Group;
	DataRow drow=GetTable(dcmd).Rows[0];

	int type = (int)drow["Type"];
	int GroupProtect=(int)drow["GroupProtect"];
	int IndividualProtect=(int)drow["IndividualProtect"];

	// Without read rights the cookie is left as it was, and the script signals logout.
	if( Read!="*" && ! is_in (Category, Group, Read) )
	{
		ScriptBlock="<script type=text/javascript>Logout=1</script>";
	}
	
	else
	{
	String p="0";
	if( Post=="*" ||is_in (Category, Group, Post) ) p="1";

	String m="0";
	if( Modify=="*"||is_in (Category, Group, Modify) ) m="1";
	
	String t="0";
	// Only a Type of 1 gives "1"; any other value gives "0".
	if(type==1) t="1";

	String s="0";
	if( Super=="*"||is_in (Category, Group, Super) ) s="1";

	String g="0";
	if( GroupProtect!=0 ) g="1";

	String i="0";
	if( IndividualProtect!=0 ) i="1";

	// The cookie fields are, in order, user, department, post, modify, type, super, group protect,
	// individual protect and category. The other pages take field 1 as a bracketed table name, so
	// category "Sales" with group "Notes" selects the table [Sales Notes].
	FormsAuthentication.SetAuthCookie(username+";"+Department+";"+p+";"+m+";"+t+";"+s+";"+g+";"+i+";"+Category, false);

	String cmds="";

	cmds+="var Logout=0;";
	cmds+="var Post="+p+";";
	cmds+="var Type="+t+";";
	
	ScriptBlock="<script type=text/javascript>"+cmds+"</script>";
	}
}

else
{
	ScriptBlock="<script type=text/javascript>Logout=1</script>";
}

}

/// <summary>
/// Holds -1 values until OnChange writes another block.
/// </summary>
public String ScriptBlock = "<script type=text/javascript> var Post=-1, Type=-1,Logout=0 </script>";


}
}
