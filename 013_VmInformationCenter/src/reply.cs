/*
 * Appends a reply to one record of the user's department table. The first load puts the record's
 * decoded Title into the Title box. OnSubmit reads the old Information, adds a header of time,
 * user and pen name plus the new text, writes the joined text back and raises Reply by one. It
 * then shows the rep message and increments the step field.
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
public class reply : common0
{
private String rep;

void Page_Load() 
{
	HtmlInputHidden ipt = (HtmlInputHidden)FindControl("rep");
	// rep is read on every load and shown as the message after a submit.
	rep=ipt.Value;

if ( !IsPostBack )
{

String TableName = "["+User.Identity.Name.Split(';')[1]+"]";

OleDbConnection cnn = GetCnn();

int id;
// An ID that does not parse becomes 0.
Int32.TryParse(Request.QueryString["ID"], out id);

DataTable dt = GetTable("select Title from "+TableName+"  Where ID="+id, cnn);

if ( dt.Rows.Count > 0 )
{
  TextBox Title = (TextBox)FindControl("Title");

  Title.Text="";

  try
  {
	// A null Title fails the cast and leaves the box empty.
	Title.Text=HttpUtility.HtmlDecode((String)dt.Rows[0]["Title"]);
  }
  catch (Exception) {}

}

}

}

public void OnSubmit(Object s, EventArgs e)
{
  TextBox information = (TextBox)FindControl("Information");
  TextBox penname = (TextBox)FindControl("PenName");

  Label msg= (Label)FindControl("Msg");

  // old content
  String oc="";

String TableName = "["+User.Identity.Name.Split(';')[1]+"]";

OleDbConnection cnn = GetCnn();

int id;
Int32.TryParse(Request.QueryString["ID"], out id);

// The old text is read first because the update replaces Information with the old text followed by
// the new reply.
DataTable dt = GetTable("select Information from "+TableName+"  Where ID="+id, cnn);

if ( dt.Rows.Count > 0 )
{

  try
  {
	oc=HttpUtility.HtmlDecode((String)dt.Rows[0]["Information"]);
  }
  catch (Exception) {}

}

cnn.Open();

// OleDb binds parameters by position, so the two Add calls must stay in the order the names appear
// in the SQL.
OleDbCommand myCommand = new OleDbCommand("update "+TableName+" set [DateTime]=@DateTime,Information=@Information, Reply=Reply+1 where ID="+id, cnn);

OleDbParameter dateParm, myParm;
dateParm = myCommand.Parameters.Add("@DateTime", OleDbType.Date);
myParm = myCommand.Parameters.Add("@Information", OleDbType.BSTR);

dateParm.Value = System.DateTime.Now;
// The header is a dash line, then the time, user name and encoded pen name, then another dash
// line, and after it the encoded reply text.
myParm.Value="\r\n--------------------------------------------------\r\n"+System.DateTime.Now.ToString()+"   "+User.Identity.Name.Split(';')[0]+"   "+HttpUtility.HtmlEncode(penname.Text)+"\r\n";
myParm.Value+="--------------------------------------------------\r\n";
myParm.Value+=HttpUtility.HtmlEncode(information.Text);

myParm.Value=oc+myParm.Value;

myCommand.ExecuteNonQuery();

cnn.Close();

	msg.Text=rep;

	HtmlInputHidden ipt = (HtmlInputHidden)FindControl("step");
	// Int32.Parse throws if the step field is empty or not a number.
	int step=Int32.Parse(ipt.Value);
	ipt.Value=(step+1).ToString();

}

}
}
