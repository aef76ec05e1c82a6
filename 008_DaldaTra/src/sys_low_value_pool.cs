/*
 * Edits the single low value pool setting made of a first year (Y_Y) and an amount (A_M).
 * init_page copies both fields from the first BSF_LOWPOOL row into textboxes. OnModify builds new
 * XML from those textboxes with CreateInfo and saves it through on_modify_system, unless the
 * MessageNum(50) check fails.
 */
using System;
using System.Xml;
using System.Data;
using System.Web;

namespace DaldaTra
{
  public class sys_low_value_pool : common0
  {
    ////////////////////////////////////////////////////////////////
    protected override void init_page()
    {
          DataTable dt = get_table( "select Information from "+this.TableName() +" where PID="+BSF_LOWPOOL );
          XmlDocument xmldoc;
          // Only the first row is read; with no row the textboxes keep their defaults.
          if( dt != null && dt.Rows.Count > 0 )
          {
              xmldoc = get_xml_information( dt.Rows[0] );
              this.set_textbox( "FirstYear", GetItem( xmldoc, "Y_Y" ) );
              this.set_textbox( "Amount", GetItem( xmldoc, "A_M" ) );
          }
    }
    ////////////////////////////////////////////////////////////////
    override protected string CreateInfo()
    {
          XmlDocument _xmldoc = new XmlDocument();
          // A fresh root element is built each time, so only Y_Y and A_M end up in the saved XML.
          string _s = "<root></root>";
          _xmldoc.Load( new System.IO.StringReader( _s ) );

          AddItem( _xmldoc, "Y_Y", this.get_textbox( "FirstYear" ) );
          AddItem( _xmldoc, "A_M", this.get_textbox( "Amount" ) );

          System.IO.StringWriter sw = new System.IO.StringWriter();
          _xmldoc.Save( sw );

          return sw.ToString();
    }
    ////////////////////////////////////////////////////////////////
    protected override void OnModify( Object s,EventArgs e)
    {
          // When MessageNum(50) is false, the page shows the "max" value in Msg and returns
          // without saving.
          if( MessageNum( 50 ) == false )
          {
              this.show_hidden_value_on_lable( "max", "Msg" );
              return;
          }
          on_modify_system( BSF_LOWPOOL, CreateInfo() );
    }
  }
}
