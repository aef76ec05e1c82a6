/*
 * Checks the password typed for one record of the user's department table before acting on that
 * record. GetPW picks PWEdit for Delete and Modify and PWView otherwise. A match deletes the row
 * and steps the browser back, or redirects to the Link page with the ID, step and password. A
 * mismatch shows the text from the hidden "err" field.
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
public class password : common0
{
void Page_Load() 
{
  // step_inc runs on every postback, before any submit handler.
  if ( !IsPostBack ) return;

	step_inc();
}

String GetPW(String InfoID, String Action)
{
String pw="";

String pw_field="PWView";
if (Action=="Delete") pw_field="PWEdit";
if (Action=="Modify") pw_field="PWEdit";

// Field 1 of the sign-in name is the department that banner wrote into the cookie.
String TableName = "["+User.Identity.Name.Split(';')[1]+"]";

OleDbConnection cnn = GetCnn();

int id;
// An ID that does not parse becomes 0.
Int32.TryParse(InfoID, out id);

DataTable dt = GetTable("select "+pw_field+" from "+TableName+" Where ID="+id, cnn);

if ( dt.Rows.Count > 0 )
{
  try
  {
	// Stored values are HTML-encoded. A missing row or an unreadable value leaves "" as the
	// result.
	pw=HttpUtility.HtmlDecode((String)dt.Rows[0][pw_field]);
  }
  catch (Exception) {}

}

return pw;
}

public void OnSubmit(Object s, EventArgs e)
{
  HtmlInputHidden step = (HtmlInputHidden)FindControl("step");
  HtmlInputHidden err = (HtmlInputHidden)FindControl("err");
String err_text=err.Value;

  Label msg= (Label)FindControl("Msg");
  TextBox TextBoxPW = (TextBox)FindControl("PW");

String InfoID = Request.QueryString["ID"];
String Action = Request.QueryString["Action"];
String Link = Request.QueryString["Link"];
// Only a page of this site is followed, as the path it resolves to.
Uri To;
if ( Link != null ) Link = Uri.TryCreate(Request.Url, Link, out To) && To.Authority == Request.Url.Authority && !To.AbsolutePath.StartsWith("//") ? To.PathAndQuery : "";

String pw_input = TextBoxPW.Text;
String pw = GetPW(InfoID, Action);

if ( pw_input != pw ) 
{
	msg.Text=err_text;
}

else
{

switch(Action) 
{
case "Delete":

String TableName = "["+User.Identity.Name.Split(';')[1]+"]";

OleDbConnection cnn = GetCnn();

cnn.Open();

int id;
Int32.TryParse(InfoID, out id);

OleDbCommand myCommand = new OleDbCommand("delete from "+TableName+" where ID="+id, cnn);

myCommand.ExecuteNonQuery();

cnn.Close();

// top.g_Refresh is the global that the header script declares. The page then goes back as many
// history entries as the step field holds.
String js0 = "window.onload=init;function init(){top.g_Refresh=1;a=document.getElementById('step').value;history.go(-a)};";
ScriptBlock="<Script type=text/javascript>"+js0+"</Script>\n";

break;

case "Modify":

// The typed password is URL-encoded, so characters such as '&' in it do not split the query.
Response.Redirect(Link+"?ID="+InfoID+"&Step="+step.Value+"&PW="+HttpUtility.UrlEncode(pw_input));

break;

case "View":

Response.Redirect(Link+"?ID="+InfoID+"&Step="+step.Value+"&PW="+HttpUtility.UrlEncode(pw_input));

break;

case "Open":

Response.Redirect(Link+"?ID="+InfoID+"&Step="+step.Value+"&PW="+HttpUtility.UrlEncode(pw_input));

break;

}

}

}

public String ScriptBlock="";

}
}
