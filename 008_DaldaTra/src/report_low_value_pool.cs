/*
 * Supports a low value pool report whose init_page hands all work to pool. current_financial_year
 * gives the year in which the current financial year ends. Get_first_year and Get_first_open read
 * the starting year (Y_Y) and the opening amount (A_M) from the BSF_LOWPOOL record, using helpers
 * that turn a missing or unreadable field into 0. TableFrame builds an empty table with ID, Year,
 * Open, New and Close columns, and three 50-entry arrays are kept per page instance.
 */
using System;
using System.Xml;
using System.Data;
using System.Web;

namespace DaldaTra
{ 
  public partial class report_low_value_pool : common0
  {
    ////////////////////////////////////////////////////////////////
    protected override void init_page()
    {
          pool();
    }
    ////////////////////////////////////////////////////////////////
    private int current_financial_year()
    {
        int time = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        // Months July to December belong to the financial year that ends next June: August 2024
        // gives 2025, June 2024 gives 2024.
        if( month > 6 ) time++;
        return time;
    }
    private int get_doc_int(XmlDocument doc, string tag)
    {
        int value=0;
        // Any parse failure, including an absent tag, returns 0 instead of throwing.
        try{ value=int.Parse(GetItem(doc, tag)); }catch(Exception){}
        return value;
    }
    ////////////////////////////////////////////////////////////////
    private double get_doc_double(XmlDocument doc, string tag)
    {
        double value=0;
        try{ value=double.Parse(GetItem(doc, tag)); }catch(Exception){}
        return value;
    }
    ////////////////////////////////////////////////////////////////
    private int Get_first_year()
    {
          // With no row the result is −1, while a row whose Y_Y does not parse gives 0, so the two
          // cases stay distinct.
          DataRow dr = get_row( "select Information from "+this.TableName() +" where PID="+BSF_LOWPOOL );
          XmlDocument xmldoc;
          
          if( dr != null )
          {
              xmldoc = get_xml_information( dr );
              return get_doc_int( xmldoc, "Y_Y" );
          }

          return -1;
    }
    ////////////////////////////////////////////////////////////////
    private double Get_first_open()
    {
          // Without a BSF_LOWPOOL row the opening amount is 0, the same value as an unreadable
          // A_M.
          DataRow dr = get_row( "select Information from "+this.TableName() +" where PID="+BSF_LOWPOOL );
          XmlDocument xmldoc;
          
          if( dr != null )
          {
              xmldoc = get_xml_information( dr );
              return get_doc_double( xmldoc, "A_M" );
          }

          return 0;
    }
    ////////////////////////////////////////////////////////////////
    private DataTable TableFrame()
    {
        // Columns are typed so that Open, New and Close hold doubles and ID an integer; Year is
        // text.
        DataTable dt = new DataTable();

        dt.Columns.Add("ID", System.Type.GetType("System.Int32"));
        dt.Columns.Add("Year", System.Type.GetType("System.String"));
        dt.Columns.Add("Open", System.Type.GetType("System.Double"));
        dt.Columns.Add("New", System.Type.GetType("System.Double"));
        dt.Columns.Add("Close", System.Type.GetType("System.Double"));

        return dt;
    }
    ////////////////////////////////////////////////////////////////
    double[] LowPoolOpen = new double[50];
    double[] LowPoolNew = new double[50];
    double[] LowPoolClose = new double[50];
  }
}
