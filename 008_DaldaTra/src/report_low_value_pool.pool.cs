using System;
using System.Xml;
using System.Data;
using System.Web.UI.WebControls;

namespace DaldaTra
{
  public partial class report_low_value_pool
  {
    ////////////////////////////////////////////////////////////////
    // One row per financial year from Y_Y to the current one, labelled by the year it ends.
    // Close = Open less 37.5 % (full-year rate on the balance carried in) plus New less 18.75 %
    // (the code's rate on additions); New counts capital payments of 1000 or less (business net).
    private void pool()
    {
        int first = Get_first_year();
        DataTable fdt = TableFrame();
        if( first > 0 )
        {
            int n = Math.Min( current_financial_year() - first + 1, 50 );
            DataTable dt = get_table( "select * from "+this.TableName()+" where PID="+BSF_PAYM );
            for( int i = 0; dt != null && i < dt.Rows.Count; i++ )
            {
                XmlDocument doc = get_xml_information( dt.Rows[i] );
                if( GetItem( doc, "C_P" ) != "1" ) continue;
                DateTime d = DateTime.Parse( GetItem( doc, "D_T" ) );
                int k = ( d.Month > 6 ? d.Year + 1 : d.Year ) - first;
                double net = ( get_doc_double( doc, "P_A" ) - get_doc_double( doc, "G_A" ) ) * ( 1 - get_doc_double( doc, "P_U" ) / 100 );
                if( k >= 0 && k < n && net <= 1000 ) LowPoolNew[k] += net;
            }
            for( int k = 0; k < n; k++ )
            {
                LowPoolOpen[k] = k == 0 ? Get_first_open() : LowPoolClose[k-1];
                LowPoolClose[k] = LowPoolOpen[k] * ( 1 - 0.375 ) + LowPoolNew[k] * ( 1 - 0.1875 );
                DataRow dr = fdt.NewRow();
                dr["ID"] = k;
                dr["Year"] = ( first + k ).ToString();
                dr["Open"] = LowPoolOpen[k];
                dr["New"] = LowPoolNew[k];
                dr["Close"] = LowPoolClose[k];
                fdt.Rows.Add( dr );
            }
        }
        DataGrid grid = (DataGrid)FindControl( "grid" );
        grid.DataSource = fdt;
        grid.DataBind();
    }
  }
}
