/*
 * Reads, writes, enables and disables Web Forms controls on the page by id, and fills drop-down
 * lists with number ranges and day, month and year choices. It also converts between three such
 * date lists and a DateTime. Most helpers look the id up with FindControl and cast the result to
 * the expected control type, so an id that is missing or names another control type makes them
 * throw. The _2 getters and set_date(string) swallow those exceptions, and set_grid_pagesize skips
 * a missing grid. The date readers and setters work on items a list already holds, so the year,
 * month and day fillers come first.
 */
namespace IXRANEX
{
	using System;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

    public partial class base_page
    {
	protected string get_textbox( string id )
	{
	TextBox tb = ( TextBox ) this.FindControl( id ) ;
	return tb.Text ; 
	}

	protected string get_label( string id )
	{
	Label lb = ( Label ) this.FindControl( id ) ;
	return lb.Text ; 
	}

	protected string get_dropdownlist( string id )
	{
	DropDownList ddl = ( DropDownList ) this.FindControl( id ) ;
	return ddl.SelectedValue ; 
	}

	protected string get_hidden_value( string id )
	{
	HtmlInputHidden hd = ( HtmlInputHidden ) this.FindControl( id ) ;
	return hd.Value ; 
	}

	protected string get_radiobuttonlist( string id )
	{
	RadioButtonList rbl = ( RadioButtonList ) this.FindControl( id ) ;
	return rbl.SelectedValue ; 
	}

	protected bool get_checkbox( string id )
	{
	CheckBox cb = ( CheckBox ) this.FindControl( id ) ;
	return cb.Checked ; 
	}

	/// <summary>
	/// Returns "" instead of throwing when the id is missing or is not a TextBox, because every
	/// exception from the lookup is swallowed.
	/// </summary>
	protected string get_textbox_2( string id )
	{
	string ret = "" ;
	try {
	    ret = get_textbox( id ) ;
	    }
	catch ( Exception e1 )
	    {}
	return ret ; 
	}

	/// <summary>
	/// Same pattern as get_textbox_2, applied to a drop-down's SelectedValue.
	/// </summary>
	protected string get_dropdownlist_2( string id )
	{
	string ret = "" ;
	try {
	    ret = get_dropdownlist( id ) ;
	} 
	catch ( Exception e1 )
	{ }
	return ret ;
	}

	protected void set_textbox( string id, string txt )
	{
	TextBox tb = ( TextBox ) this.FindControl( id ) ;
	tb.Text = txt ; 
	}

	protected void set_label( string id, string txt )
	{
	Label lb = ( Label ) this.FindControl( id ) ;
	lb.Text = txt ; 
	}

	/// <summary>
	/// Identical to set_label: both assign Label.Text.
	/// </summary>
	protected void set_label_value( string id, string txt )
	{
	Label lb = ( Label ) this.FindControl( id ) ;
	lb.Text = txt ; 
	}

	protected void set_hidden_value( string id, string txt )
	{
	HtmlInputHidden hd = ( HtmlInputHidden ) this.FindControl( id ) ;
	hd.Value = txt ; 
	}

	/// <summary>
	/// Only the exact string "0" clears the box; any other text, including "" or "false", checks
	/// it.
	/// </summary>
	protected void set_checkbox( string id, string txt )
	{
	CheckBox cb = ( CheckBox ) this.FindControl( id ) ;
	if ( txt == "0" ) cb.Checked = false ;
	else cb.Checked = true ;
	}

	/// <summary>
	/// An empty string leaves the current selection as it is rather than selecting a blank value.
	/// </summary>
	protected void set_dropdownlist( string id, string txt )
	{
	DropDownList ddl = ( DropDownList ) this.FindControl( id ) ;
	if ( txt != "" ) ddl.SelectedValue = txt ; 
	}

	protected void set_radiobuttonlist( string id, string txt )
	{
	RadioButtonList rbl = ( RadioButtonList ) this.FindControl( id ) ;
	rbl.SelectedValue = txt ; 
	}

	protected void enable_button( string id )
	{
	Button b = ( Button ) this.FindControl( id );
	b.Enabled = true ;
	}

	/// <summary>
	/// Text boxes are switched through ReadOnly, not Enabled, unlike the button, list and panel
	/// helpers.
	/// </summary>
	protected void enable_textbox( string id )
	{
	TextBox tb = ( TextBox ) this.FindControl( id );
	tb.ReadOnly = false ;
	}

	protected void enable_dropdownlist( string id )
	{
	DropDownList ddl = ( DropDownList ) this.FindControl( id );
	ddl.Enabled = true ;
	}

	protected void enable_radiobuttonlist( string id )
	{
	RadioButtonList rbl = ( RadioButtonList ) this.FindControl( id );
	rbl.Enabled = true ;
	}

	protected void enable_panel( string id )
	{
	Panel ps = ( Panel ) this.FindControl( id );
	ps.Enabled = true ;
	}

	protected void disable_button( string id )
	{
	Button b = ( Button ) this.FindControl( id );
	b.Enabled = false ;
	}

	protected void disable_textbox( string id )
	{
	TextBox tb = ( TextBox ) this.FindControl( id );
	tb.ReadOnly = true ;
	}

	protected void disable_dropdownlist( string id )
	{
	DropDownList ddl = ( DropDownList ) this.FindControl( id );
	ddl.Enabled = false ;
	}

	protected void disable_radiobuttonlist( string id )
	{
	RadioButtonList rbl = ( RadioButtonList ) this.FindControl( id );
	rbl.Enabled = false ;
	}

	protected void disable_panel( string id )
	{
	Panel ps = ( Panel ) this.FindControl( id );
	ps.Enabled = false ;
	}

	/// <summary>
	/// Copies the value of hidden field H into label L.
	/// </summary>
	protected void show_hidden_value_on_lable( string H, string L )
	{
	set_label( L, get_hidden_value( H ) ) ;
	}

	/// <summary>
	/// Binds the decimal strings n0 through n1 inclusive and replaces any earlier data source. For
	/// n0 = 1 and n1 = 3 the items are "1", "2" and "3"; when n0 &gt; n1 the list binds empty.
	/// </summary>
	protected void set_dropdownlist_number( string id, int n0, int n1 )
	{
	ArrayList numbers = new ArrayList() ;
	for ( int i = n0 ; i <= n1 ; i++ ) numbers.Add( i.ToString() ) ;

	DropDownList list = (DropDownList) this.FindControl(id) ;
	list.DataSource = numbers ;
	list.DataBind() ;
	}

	/// <summary>
	/// Binds the non-empty entries of items in their original order, so an array of only empty
	/// strings gives an empty list.
	/// </summary>
	protected void fill_dropdownlist( string id, string[] items )
	{
	DropDownList list = (DropDownList) this.FindControl(id) ;
	ArrayList values = new ArrayList() ;
	for ( int i = 0 ; i < items.Length ; i++ ) if ( items[ i ] != "" ) values.Add( items[ i ] ) ;
	list.DataSource = values ;
	list.DataBind() ;
	}

	/// <summary>
	/// Always offers 1 to 31 whatever the month; get_date clamps a day the month cannot hold.
	/// </summary>
	protected void set_dropdownlist_day( string id )
	{
	set_dropdownlist_number( id, 1, 31 ) ; 
	} 

	protected void set_dropdownlist_month( string id )
	{
	set_dropdownlist_number( id, 1, 12 ) ; 
	} 

	/// <summary>
	/// Years run from d years before the current year up to the current year, so d = 2 gives three
	/// entries.
	/// </summary>
	protected void set_dropdownlist_year_d( string id, int d )
	{
	int y1 = DateTime.Today.Year ;
	set_dropdownlist_number( id, y1 - d, y1 ) ; 
	} 

	/// <summary>
	/// Also runs u years past the current year, so d = 1 and u = 2 give four entries.
	/// </summary>
	protected void set_dropdownlist_year_du( string id, int d, int u )
	{
	int y1 = DateTime.Today.Year ;
	set_dropdownlist_number( id, y1 - d, y1 + u ) ; 
	} 

	protected void set_date_dropdownlist( string y, string m, string d, int year )
	{
	set_dropdownlist_year_d( y, year ) ;
	set_dropdownlist_month( m ) ;
	set_dropdownlist_day( d ) ;
	}

	/// <summary>
	/// Takes up before down but passes them in the order down, up, so down sets how far back and up
	/// how far forward. Only the year list is filled.
	/// </summary>
	protected void set_date_dropdownlist( string y, int up, int down )
	{
	set_dropdownlist_year_du( y, down, up ) ;
	}

	protected void set_date_dropdownlist( string y, string m, string d, int dy, int uy )
	{
	set_dropdownlist_year_du( y, dy, uy ) ;
	set_dropdownlist_month( m ) ;
	set_dropdownlist_day( d ) ;
	}

	/// <summary>
	/// Each of the three lists must have a selected integer, or Int32.Parse throws. A day past the
	/// month's length is clamped and written back: month 2 with day 31 in a non-leap year returns
	/// day 28 and selects "28" in the day list.
	/// </summary>
	protected DateTime get_date( string y, string m, string d ) 
	{
	int year = Int32.Parse( get_dropdownlist( y ) ) ;
	int month = Int32.Parse( get_dropdownlist( m ) ) ;
	int day = Int32.Parse( get_dropdownlist( d ) ) ;
	int days = DateTime.DaysInMonth( year, month ) ;
	if ( day > days )
	    {
	    day = days ;
	    set_dropdownlist( d, day.ToString() ) ;
	    }
	return new DateTime( year, month, day ) ; 
	}

	/// <summary>
	/// Any parse or selection failure is swallowed, so lists set before the failing step keep their
	/// new values.
	/// </summary>
	protected void set_date( string y, string m, string d, string date )
	{
	try {
	    DateTime da = DateTime.Parse( date ) ;
	    set_dropdownlist( y, da.Year.ToString() ) ;
	    set_dropdownlist( m, da.Month.ToString() ) ;
	    set_dropdownlist( d, da.Day.ToString() ) ;
	    }
	catch ( Exception e1 )
	    {}
	}

	/// <summary>
	/// Selects by plain decimal text, so month 3 selects "3", which matches the items
	/// set_dropdownlist_number produces.
	/// </summary>
	protected void set_date( string y, string m, string d, DateTime R )
	{
	    set_dropdownlist( y, R.Year.ToString() ) ;
	    set_dropdownlist( m, R.Month.ToString() ) ;
	    set_dropdownlist( d, R.Day.ToString() ) ;
	}

	protected void set_current_date( string y, string m, string d )
	{
	DateTime da = DateTime.Now ;
	set_dropdownlist( y, da.Year.ToString() ) ;
	set_dropdownlist( m, da.Month.ToString() ) ;
	set_dropdownlist( d, da.Day.ToString() ) ;
	}

	/// <summary>
	/// Index 0 acts as a placeholder. Any other choice is copied into the text box, and the list is
	/// then reset to index 0.
	/// </summary>
	protected void set_list_to_textbox( string listid, string textboxid )
	{
	DropDownList dp = ( DropDownList ) this.FindControl( listid ) ;
	if ( dp.SelectedIndex != 0 ) 
		{
		set_textbox( textboxid, dp.SelectedValue ) ;
		dp.SelectedIndex = 0 ; 
		}
	}

	protected void set_list_to_first( string listid )
	{
	DropDownList dp = ( DropDownList ) this.FindControl( listid ) ;
	if ( dp.SelectedIndex != 0 ) dp.SelectedIndex = 0 ;
	}

	/// <summary>
	/// last counts from the end: 1 hides the final column and 2 the one before it. Values outside 1
	/// to Count throw.
	/// </summary>
	protected void hide_grid_column( DataGrid grid, int last )
	{
	grid.Columns[ grid.Columns.Count - last ].Visible = false ;
	}

	protected void hide_grid_column( string id, int last )
	{
	DataGrid grid = ( DataGrid ) this.FindControl( id ) ;
	grid.Columns[ grid.Columns.Count - last ].Visible = false ;
	}

	protected void set_grid_page( string id, int p ) 
	{
	DataGrid grid = ( DataGrid ) this.FindControl( id ) ;
	grid.CurrentPageIndex = p ;
	}

	/// <summary>
	/// Unlike the other grid helpers, this one skips a missing grid without error.
	/// </summary>
	protected void set_grid_pagesize( string id, int size ) 
	{
	DataGrid grid = ( DataGrid ) this.FindControl( id ) ;
	if ( grid != null ) grid.PageSize = size ;
	}

    }
}
