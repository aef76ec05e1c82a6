/*
 * Shows the stored keywords as a browsable tree. Each keyword is a path of space-separated words,
 * and each level lists the distinct words that follow the word picked before. Picked words build
 * up in the hidden "keyword" field and the depth lives in the hidden "level" field. Once a level
 * offers nothing deeper, the page redirects to the search page with the full path. BindData lays
 * each list out across six grid columns, and OnGo and ChangePage rebuild the same list after a
 * search or a page change.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace VmInformationCenter
{
public class directory : common0
{
/// <summary>
/// Both labels come from hidden fields on every load. nokeyword stands in for an empty keyword, and
/// thislevel is the entry that means the path itself.
/// </summary>
private String nokeyword;
private String thislevel;

void Page_Load() 
{
  // If TableName throws, the page stops here and binds nothing.
  try
  {
  String tbn = TableName();
  }
  catch(Exception)
  {
  return;
  }
  
  nokeyword=get_hidden_value("nokeyword");
  thislevel=get_hidden_value("thislevel");

  if ( !IsPostBack )
	{

	if ( ! EnsureLicensed() )	return;

	set_hidden_value("keyword","");

	// With no Keyword query value the tree starts at level 1; otherwise the full list for an empty
	// dirword is shown.
	if ( Request.QueryString["Keyword"] == null )
	{
	grid_first_level();
	}
	
	else
	{
	grid_full_tree_by_dirword("");
	}
	}
}

void grid_first_level()
{
SetLevel(1);
DataTable dt=GetTreeTable(1,"");
BindData(dt);
}

void grid_full_tree_by_dirword(String txt)
{
SetLevel(1);
DataTable dt=GetFullTreeTable_by_dirword(txt);
BindData(dt);
}

/// <summary>
/// Open0 to Open5 name the grid column that holds the clicked link, and the link text is the word
/// that was picked.
/// </summary>
public void OnCommand (Object sender, DataGridCommandEventArgs e)
{
	switch(e.CommandName) 
	{
	case "Open0": 
		LinkButton item_0 = (LinkButton)((e.Item as TableRow).Cells[0].Controls[0]);
		ToOpen(item_0.Text);
		break;

	case "Open1": 
		LinkButton item_1 = (LinkButton)((e.Item as TableRow).Cells[1].Controls[0]);
		ToOpen(item_1.Text);
		break;

	case "Open2": 
		LinkButton item_2 = (LinkButton)((e.Item as TableRow).Cells[2].Controls[0]);
		ToOpen(item_2.Text);
		break;

	case "Open3": 
		LinkButton item_3 = (LinkButton)((e.Item as TableRow).Cells[3].Controls[0]);
		ToOpen(item_3.Text);
		break;

	case "Open4": 
		LinkButton item_4 = (LinkButton)((e.Item as TableRow).Cells[4].Controls[0]);
		ToOpen(item_4.Text);
		break;

	case "Open5": 
		LinkButton item_5 = (LinkButton)((e.Item as TableRow).Cells[5].Controls[0]);
		ToOpen(item_5.Text);
		break;
	}
}

/// <summary>
/// Picking thislevel searches the path as built so far. Any other word moves one level down, is
/// appended to the path and builds the next list.
/// </summary>
void ToOpen(String item_name)
{
if( item_name == thislevel )
{
  Response.Redirect("../search/search1.aspx?Keyword="+GetFullKeyword());
  return;
}

int Level = GetLevel();
Level++;
SetLevel(Level);
DirWord_cat(item_name);
DataTable dt=GetTreeTable(Level,item_name);

// The list is shown only if it holds something other than a single thislevel row. An empty path
// from GetFullKeyword is sent as ".".
if ( dt.Rows.Count>1 || ( dt.Rows.Count==1 && (String)dt.Rows[0][0] != thislevel ) )
{
ViewState.Remove("dirword");
BindData(dt);
}

else
{
        String keyword = GetFullKeyword();

        if ( keyword == "" )
        {
                Response.Redirect("../search/search1.aspx?Keyword=.");
        }

        else
        {
                Response.Redirect("../search/search1.aspx?Keyword="+keyword);
        }
}

}

public void OnGo(Object s, EventArgs e)
{
set_hidden_value("keyword","");
ViewState["dirword"]=get_textbox("edit");
grid_full_tree_by_dirword( get_textbox("edit") );
}

/// <summary>
/// Only the word at position Level-2, the one just above this level, is compared with keyword. For
/// "A", "A B" and "A C" at level 2 with keyword "A", "A" ends there and gives one thislevel row,
/// while "B" and "C" are added once each.
/// </summary>
DataTable GetTreeTable(int Level,String keyword)
{
bool signed=false;
DataTable alldt = get_table("select distinct Keyword from "+TableName()+" where "+basic_sql());

DataTable tt = new DataTable();
tt.Columns.Add("Keyword", System.Type.GetType("System.String"));

for ( int i=0; i<alldt.Rows.Count; i++ )
{
  String s="";
  // A null Keyword fails the cast and is read as "".
  try{s=(String)alldt.Rows[i][0];}catch(Exception){}

  String []p=s.Split(' ');

  String t="";
  if ( Level>1 && p.Length>Level-2 )
  {
	t = p[Level-2];
  }
  
  if(keyword==t)
  {
    // signed keeps the thislevel row to at most one.
    if(p.Length==Level-1&&!signed)
    {
     DataRow dr= tt.NewRow();
     dr[0] = thislevel;
     signed=true;
     tt.Rows.Add(dr);
    }
    
    if( p.Length > Level - 1 )
    {
    bool add=true;

    // A linear scan keeps each word listed only once.
    for ( int j=0; j<tt.Rows.Count; j++ )
    {
	String t0=(String)tt.Rows[j][0];
	if ( p[Level-1].CompareTo(t0)==0 )
	{
		add=false;
		break;
	}
    }

    if ( add )
    {
    DataRow dr= tt.NewRow();
    dr[0] = p[Level-1];
    tt.Rows.Add(dr);
    }
    }
    }
}

    return tt;
}

DataTable GetFullTreeTable_by_dirword(String dirword)
{
String SQL="select distinct Keyword from "+TableName()+" where "+dir_sql(dirword);
DataTable dt=get_table(SQL);

return dt;
}

/// <summary>
/// The grid pages by rows, so rows for the other pages are added empty. Only the current page's
/// rows hold data. Each page holds PageSize*6 keywords, filled column by column: with PageSize 10
/// on page 1, start is 60 and row 3, column 2 gets item 60+20+3=83.
/// </summary>
void BindData(DataTable dt)
{
DataGrid grid=(DataGrid)FindControl("grid");

int PageSize=grid.PageSize;
int CurrentPageIndex=grid.CurrentPageIndex;

int n=dt.Rows.Count;
// For example, 75 keywords with PageSize 10 give 75/60+1=2 pages.
int PageCount=n/(PageSize*6)+1;

dt.DefaultView.Sort="Keyword";

DataTable tt = new DataTable();
tt.Columns.Add("0", System.Type.GetType("System.String"));
tt.Columns.Add("1", System.Type.GetType("System.String"));
tt.Columns.Add("2", System.Type.GetType("System.String"));
tt.Columns.Add("3", System.Type.GetType("System.String"));
tt.Columns.Add("4", System.Type.GetType("System.String"));
tt.Columns.Add("5", System.Type.GetType("System.String"));

for ( int i=0; i<CurrentPageIndex; i++ )
{
  for ( int j=0; j<PageSize; j++ )
  {
DataRow ddr = tt.NewRow();
tt.Rows.Add(ddr);
  }
}

int start=CurrentPageIndex*PageSize*6;

for ( int j=0; j<PageSize; j++ )
{
	DataRow ddr = tt.NewRow();

	if( start+j<n )
	{
	ddr[0] = dt.Rows[start+j][0];

	String s="";
	try{s=(String)ddr[0];}catch(Exception){}
	if(s=="") ddr[0] = nokeyword;
	}

	if( start+PageSize+j<n ) ddr[1] = dt.Rows[start+PageSize+j][0];
	if( start+2*PageSize+j<n ) ddr[2] = dt.Rows[start+2*PageSize+j][0];
	if( start+3*PageSize+j<n ) ddr[3] = dt.Rows[start+3*PageSize+j][0];
	if( start+4*PageSize+j<n ) ddr[4] = dt.Rows[start+4*PageSize+j][0];
	if( start+5*PageSize+j<n ) ddr[5] = dt.Rows[start+5*PageSize+j][0];

	// Column 0 fills first, so a row with no item there has none in any column, and such rows are
	// dropped.
	if(start+j<n) tt.Rows.Add(ddr);
}

for ( int i=CurrentPageIndex+1; i<PageCount; i++ )
{
  for ( int j=0; j<PageSize; j++ )
  {
DataRow ddr = tt.NewRow();
tt.Rows.Add(ddr);
  }
}

// Paging is turned on only when the keywords overflow one six-column page.
grid.AllowPaging=n>6*PageSize ? true : false;

grid.DataSource = tt;
grid.DataBind();

Label total=(Label)FindControl("Total");
total.Text=n.ToString();
}

void SetLevel( int Level )
{
 set_hidden_value( "level", Level.ToString() );
}

/// <summary>
/// An empty level field means level 1.
/// </summary>
int GetLevel()
{
String level=get_hidden_value("level");
if ( level.Length!=0 ) return Int32.Parse( level );
else return 1;
}

/// <summary>
/// Joins the picked words with spaces, so picking "A" and then "B" gives "A B".
/// </summary>
void DirWord_cat(String keyword)
{
  HtmlInputHidden ipt = (HtmlInputHidden)FindControl("keyword");

  if( ipt.Value.Length == 0 )  ipt.Value = keyword;
  else ipt.Value = ipt.Value + " " + keyword;
}

/// <summary>
/// Returns the path only when it equals a stored keyword exactly; otherwise it returns "".
/// </summary>
String GetFullKeyword()
{
String key = get_hidden_value("keyword");
DataTable alldt = get_table("select distinct Keyword from "+TableName()+" where "+basic_sql());
for ( int i=0; i<alldt.Rows.Count; i++ )
{
  String s="";
  try{s=(String)alldt.Rows[i][0];}catch(Exception){}

  if ( key == s ) return s;
}

return "";
}

public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
{
DataGrid grid=(DataGrid)FindControl("grid");
grid.CurrentPageIndex=e.NewPageIndex;

int level=GetLevel();
String keyword=get_hidden_value("keyword");
DataTable dt;
// After Go the pages are those of the keywords found.
if ( ViewState["dirword"] != null )
{
dt=GetFullTreeTable_by_dirword((String)ViewState["dirword"]);
}

else if ( Request.QueryString["Keyword"] == null )
{
// The last word of the path is the parent, so "A B" gives "B". A path with no space is taken
// whole, since LastIndexOf returns -1.
dt=GetTreeTable(level,keyword.Substring(keyword.LastIndexOf(' ')+1));
}

else
{
dt=GetFullTreeTable_by_dirword(keyword);
}

BindData(dt);
}

public void OnTitle(Object s, EventArgs e)
{
if ( ! is_forum() ) Response.Redirect("search1.aspx");
else Response.Redirect("search2.aspx");
}

}
}
