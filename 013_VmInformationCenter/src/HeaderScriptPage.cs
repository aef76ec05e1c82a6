/*
 * Builds the client-side script that starts a page: it declares the page globals at zero or empty,
 * then sets the company text from Msg, g_Key from GetAppletValue and the user name. The finished
 * script goes into ScriptBlock.
 */
using System;
using System.Net.Sockets;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Odbc;
using System.Security.Cryptography;

namespace VmInformationCenter
{
public class HeaderScriptPage : common0
{
private void Page_Load(System.Object sender, System.EventArgs e)
{
 String c=Msg;
 // An empty Msg is written out as "Unregistered".
 if ( c.Length == 0 ) c="Unregistered";

 String cmds="";

 cmds+="var g_Refresh=0;";
 cmds+="var g_Privilege=0;";
 cmds+="var g_PageNo=0;";
 cmds+="var g_PageName='';";
 cmds+="var g_ToOpen=0;";
 cmds+="var g_PageReady=0;";
 cmds+="var g_LeftRight=0;";

 cmds+="var g_Company='"+c+"';";

 cmds+="var g_Key="+GetAppletValue()+";";

 // The sign-in name is a ';'-separated list whose first field is the user name, so only that field
 // is written.
 cmds+="var g_LoginName='"+User.Identity.Name.Split(';')[0]+"';";

 ScriptBlock="<Script type=text/javascript>"+cmds+"</Script>\n";
}

public String ScriptBlock = "";

}
}
