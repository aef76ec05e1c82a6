/*
 * Fills the PAYG withholding boxes for a date range. bind_data moves both bounds through
 * month_begin and month_end, then sums P_A, W_2, W_3 and W_4 over the BSF_PAYGW rows dated within
 * the range. The totals are truncated to whole numbers and written to the W1–W5 boxes, and
 * bind_data returns null. GetWhere limits the query to PAYGW rows plus any keyword condition.
 */
using System;
using System.Xml;
using System.Data;
using System.Web;

namespace DaldaTra
{
  public class report_paygw : detail_common1
  {
    ////////////////////////////////////////////////////////////////
    override protected DataTable bind_data( DataTable dt, DateTime dt1, DateTime dt2 )
    {
        dt1 = month_begin( dt1 ); dt2 = month_end( dt2 );
        double w1 = 0, w2 = 0, w3 = 0, w4 = 0;
        for ( int i = 0; i < dt.Rows.Count; i++ )
        {
            XmlDocument xmldoc = get_xml_information( dt.Rows[i] );
            DateTime dtx = DateTime.Parse(GetItem( xmldoc, "D_T" ));
            // Both bounds are inclusive, and the PID is checked again here in addition to the
            // filter in GetWhere.
            if ( dtx >= dt1 && dtx <= dt2 && (int)dt.Rows[i]["PID"] == BSF_PAYGW ) 
            {
                double r = 0, r2 = 0;
                try
                {
                    r = Double.Parse( GetItem( xmldoc, "P_A" ) );
                }
                catch ( Exception )
                {
                }
                w1 += r;

                try
                {
                    r2 = Double.Parse( GetItem( xmldoc, "W_2" ) );
                }
                catch ( Exception )
                {
                }
                w2 += r2;

                // r2 is reset before each field so that a failed parse adds 0 instead of repeating
                // the previous field's value.
                r2 = 0;
                try
                {
                    r2 = Double.Parse( GetItem( xmldoc, "W_4" ) );
                }
                catch ( Exception )
                {
                }
                w4 += r2;

                r2 = 0;
                try
                {
                    r2 = Double.Parse( GetItem( xmldoc, "W_3" ) );
                }
                catch ( Exception )
                {
                }
                w3 += r2;
            }
        }

        set_label_value( "StartDate", dt1.ToString("d") );
        set_label_value( "EndDate", dt2.ToString("d") );

        // The (int) cast drops the fraction: 1234.99 shows as 1234.
        set_textbox( "W1", ((int)w1).ToString() );
        set_textbox( "W2", ((int)w2).ToString() );
        set_textbox( "W4", ((int)w4).ToString() );
        set_textbox( "W3", ((int)w3).ToString() );
        // W5 is summed before truncation, so three values of 0.6 each show as 0 but W5 shows 1.
        set_textbox( "W5", ((int)(w2+w3+w4)).ToString() );
        return null;
    }

    ////////////////////////////////////////////////////////////////
    protected override string GetWhere()
    {
        // Unlike the yearly report, only PAYGW rows are selected here.
        string where = "where (PID="+ BSF_PAYGW +")";

	      string str = keyword_sql( "" );
        where = HttpUtility.HtmlEncode( where );

	      if( str != "" )
	          return where + " AND" + str;
	      else
	          return where;
    }
  }
}
