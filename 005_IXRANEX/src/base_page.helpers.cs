namespace IXRANEX
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Xml;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

    /// <summary>
    /// String, date, XML, cookie and redirect helpers.
    /// </summary>
    public partial class base_page
    {
	/// <summary>
	/// "a/b" gives "a b", and any parts after the second are dropped. Input without a slash makes
	/// items[1] throw, and the input is returned unchanged.
	/// </summary>
	protected string get_tb_name( string cat_dep )
	{
	    try {
		  string[] items = cat_dep.Split( '/' ) ;
		  return items[0] + " " + items[1] ;
	       }
	    catch ( Exception e1 ) {}
	    return cat_dep ;
	}

	/// <summary>
	/// Every call registers under the same empty key, and ASP.NET emits only one startup script per
	/// key, so only the first Alert in a request appears.
	/// </summary>
	protected void Alert( string str_Message )
	{
	    RegisterStartupScript( "", "<script>alert('" + script_string( str_Message ) + "');</script>" ) ;
	}

	private static string script_string( string s )
	{
	    if ( s == null ) return "" ;
	    StringBuilder sb = new StringBuilder( s.Length ) ;
	    foreach ( char c in s )
	    {
		if ( c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029' )
		    sb.Append( "\\u" ).Append( ( (int) c ).ToString( "x4" ) ) ;
		else sb.Append( c ) ;
	    }
	    return sb.ToString() ;
	}

	/// <summary>
	/// With first_month 7, a current month of 3 returns the previous year, and months 7 to 12
	/// return the current year.
	/// </summary>
	protected int get_current_financial_year( int first_month )
	{
	    int year = DateTime.Now.Year ;
	    int month = DateTime.Now.Month ;

	    if ( month < first_month ) return year - 1 ;
	    else return year ;
	}

	/// <summary>
	/// Same result as month_begin: midnight on the first of d's month.
	/// </summary>
	protected DateTime cut_days( DateTime d )
	{
	    return new DateTime( d.Year, d.Month, 1 ) ;
	}

	protected DateTime month_begin( DateTime d )
	{
	    return new DateTime( d.Year, d.Month, 1 ) ;
	}

	/// <summary>
	/// Adds one day to the month's last day and subtracts a single tick, giving 23:59:59.9999999 on
	/// the last day.
	/// </summary>
	protected DateTime month_end( DateTime d )
	{
	    int days = DateTime.DaysInMonth( d.Year, d.Month ) ;
	    DateTime day_end = new DateTime( d.Year, d.Month, days ) ;
	    day_end = day_end.AddDays( 1 ) ;
	    return day_end.AddTicks( -1 ) ;
	}

	/// <summary>
	/// Drops empty lines and keeps the order. If every line is empty, the result is a one-element
	/// array holding "", and a line with an embedded \n comes back as two lines.
	/// </summary>
	protected string[] re_make_lines( string[] lines )
	{
	    string str = "" ;
	    for ( int i = 0 ; i < lines.Length ; i++ )
	    if ( lines[i].Length > 0 ) 
		{
		if ( str.Length == 0 ) str = str + lines[i] ;
		else str = str + "\n" + lines[i] ;
		}

	    return str.Split( '\n' ) ;
	}

	/// <summary>
	/// Splits on double quotes: even segments lie outside quotes and are split on spaces, while odd
	/// segments are kept whole. The line a "b c" d yields a, b c and d, and empty quotes add
	/// nothing.
	/// </summary>
	protected ArrayList get_items( string line )
	{
	    ArrayList al = new ArrayList() ;
	    string[] sublines = line.Split( '"' ) ;
	    for ( int i = 0 ; i < sublines.Length ; i++ )
	    if ( i % 2 == 0 ) 
		{
		    string[] subitems = sublines[i].Split( ' ' ) ;
		    for ( int j = 0 ; j < subitems.Length ; j++ ) if ( subitems[j] != "" ) al.Add( subitems[j] ) ;
		}
	    else if ( sublines[i] != "" ) al.Add( sublines[i] ) ;

	    return al ;
	}

	/// <summary>
	/// Needs an existing root element. InnerText stores the value as escaped text.
	/// </summary>
	protected void AddItem( XmlDocument doc, string item, string value )
	{
	    XmlElement node = doc.CreateElement( item ) ;
	    node.InnerText = value ; 
	    doc.DocumentElement.AppendChild( node ) ;
	}

	/// <summary>
	/// Finds the first element with this tag anywhere in the document and HTML-decodes its
	/// InnerXml. Returns "" if there is none.
	/// </summary>
	protected string GetItem( XmlDocument doc, string item )
	{
	    string value = "" ;
	    XmlNodeList nodes = doc.GetElementsByTagName( item ) ;
	    if ( nodes.Count != 0 ) value = HttpUtility.HtmlDecode( nodes[0].InnerXml ) ;
	    return value ;
	}

	/// <summary>
	/// Assigning InnerXml parses the value as markup, and a missing element is left absent.
	/// </summary>
	protected void ModifyItem( XmlDocument doc, string item, string value )
	{
	    XmlNodeList nodes = doc.GetElementsByTagName( item );
	    if ( nodes.Count != 0 ) nodes[0].InnerXml = value ;
	}

	/// <summary>
	/// An existing element takes the value as markup through InnerXml, while a new one gets it as
	/// plain text through InnerText.
	/// </summary>
	protected void ModifyAddItem( XmlDocument doc, string item, string value )
	{
	    XmlNodeList nodes = doc.GetElementsByTagName( item );
	    if ( nodes.Count != 0 ) 
		{
		nodes[0].InnerXml = value ;
		}
	    else
		{
		XmlElement node = doc.CreateElement( item ) ;
		node.InnerText = value ; 
		doc.DocumentElement.AppendChild( node ) ;
		}
	}

	protected string virtual_path( string link )
	{
	    string new_link = link ;
	    string first_7_char = "" ;
	    try {
		    first_7_char = link.Substring(0, 7) ;
		}
	    catch ( Exception e1 )	{}
	    if ( first_7_char == "file://" ) new_link = link.Substring(7) ;

	    string path = Request.ApplicationPath ;
	    if ( path[path.Length - 1] != '/' ) path = path + "/" ;
	    return path + new_link ;
	}

	/// <summary>
	/// Replaces the last four characters of the link with add_modify, so "docs/a.pdf" with "_x.htm"
	/// becomes "/app/docs/a_x.htm". A link shorter than four characters throws.
	/// </summary>
	protected string virtual_path( string link, string add_modify )
	{
	    string new_link = link ;
	    string first_7_char = "" ;
	    try {
		    first_7_char = link.Substring(0, 7) ;
		}
	    catch ( Exception e1 )	{}
	    if ( first_7_char == "file://" ) new_link = link.Substring(7) ;

	    int L = new_link.Length ;
	    string first_part = new_link.Substring( 0, L-4 ) ;
	    string second_part = first_part + add_modify ;

	    string path = Request.ApplicationPath ;
	    if ( path[path.Length - 1] != '/' ) path = path + "/" ;
	    return path + second_part ;
	}

	protected void document_link( string link )
	{
	    if ( link.Length > 0 )
	    {
	    string first_7_char = "" ;
	    try {
		    first_7_char = link.Substring(0, 7) ;
		}
	    catch ( Exception e1 )	{}
	    string first_6_char = "" ;
	    try {
		    first_6_char = link.Substring(0, 6) ;
		}
	    catch ( Exception e1 )	{}
	    if ( first_7_char.ToUpper() == "HTTP://" || first_6_char.ToUpper() == "FTP://" )
		Response.Redirect( link ) ;
	    else 
		{
		string path = virtual_path( link ) ;
		Response.Redirect( path ) ;
		}
	    }
	    else Response.Redirect("nolink.htm") ;
	}

	/// <summary>
	/// Carriage returns and line feeds are removed before splitting on commas. Spaces are not
	/// trimmed, and entries without exactly one slash are ignored. item must equal the entry with
	/// its slash turned into a space.
	/// </summary>
	protected bool IsIn( string item, string items )
	{
	    items = items.Replace( "\r", "" ) ;
	    items = items.Replace( "\n", "" ) ;

	    string[] E = items.Split(',') ;
	    int n = E.Length ;
	    for ( int i = 0 ; i < n ; i++ ) 
	    {
	    string[] each_item = E[i].Split('/') ;
	    if ( each_item.Length == 2 )
	    if ( item == each_item[0] + " " + each_item[1] ) return true ;
	    }
	    return false ;
	}

	protected bool is_in( string cat, string dep, string items )
	{
	    string item = cat + " " + dep ;

	    items = items.Replace( "\r", "" ) ;
	    items = items.Replace( "\n", "" ) ;

	    string[] E = items.Split(',') ;
	    int n = E.Length ;
	    for ( int i = 0 ; i < n ; i++ ) 
	    {
	    string[] each_item = E[i].Split('/') ;
	    if ( each_item.Length == 2 )
	    {
		if ( each_item[0] == cat && each_item[1] == "*" ) return true ;
		if ( item == each_item[0] + " " + each_item[1] ) return true ;
	    }
	    }
	    return false ;
	}

	/// <summary>
	/// The cookie is sent back with a 1000-day expiry, whether it is new or came with the request.
	/// </summary>
	protected void set_cookie( string cookie_name, string tag, string value )
	{
	    HttpCookie aCookie = Request.Cookies[ cookie_name ] ;
	    if ( aCookie != null ) { aCookie.Values[ tag ] = value ; aCookie.Expires = DateTime.Now.Add( new TimeSpan(1000,0,0,0) ) ; }
	    else {
		aCookie = new HttpCookie( cookie_name ) ;
		DateTime now = DateTime.Now ;
		TimeSpan day1000 = new TimeSpan(1000,0,0,0) ;
		aCookie.Expires = now.Add(day1000);
		aCookie.Values.Add(tag, value);
		}
	    Response.AppendCookie(aCookie); 
	}

	/// <summary>
	/// Returns "" when the cookie is absent. If the cookie exists but lacks the tag, the
	/// NameValueCollection indexer returns null.
	/// </summary>
	protected string get_cookie( string cookie_name, string tag )
	{
	    HttpCookie aCookie = Request.Cookies[ cookie_name ] ;
	    if ( aCookie != null ) return aCookie.Values[ tag ] ;
	    return "" ;
	}

	/// <summary>
	/// Formats as the year followed by two-digit month and day, so month 3 and day 7 produce "03"
	/// and "07".
	/// </summary>
	protected string date_to_id( string date )
	{
	    DateTime d = DateTime.Parse( date ) ;
	    int year = d.Year ;
	    int month = d.Month ;
	    int day = d.Day ;
	    return year.ToString() + month.ToString("D2") + day.ToString("D2") ;
	}

	/// <summary>
	/// Reverses date_to_id with integer arithmetic: divide by 10000 for the year, divide by 100 and
	/// take the remainder mod 100 for the month, and take the remainder mod 100 for the day. The
	/// text returned follows the current culture's long date format.
	/// </summary>
	protected string id_to_date( string id )
	{
	    int nd = Int32.Parse( id ) ;
	    int year = nd / 10000 ;
	    int month = nd / 100 % 100 ;
	    int day = nd % 100 ;
	    DateTime d = new DateTime( year, month, day ) ;
	    return d.ToLongDateString() ;
	}

	/// <summary>
	/// Returns the index of the first exact match, or -1.
	/// </summary>
	public int get_string_array_index( string[] items, string item )
	{
	    for ( int i = 0 ; i < items.Length ; i++ )
	    if ( item == items[ i ] ) return i ;
	    return -1 ;
	}
    }
}
