/*
 * Builds a yearly tax summary page for the financial year from 1 July of the year before the
 * selected year to 30 June of the selected year. init_page fills and selects the year list, shows
 * the business name, then runs report, and OnYearChanged runs report again for each new selection.
 * report loads the rows that GetWhere selects, keeps those whose D_T falls in the year, and adds
 * their amounts to running totals by PID. It then derives the G1–G20, W and V figures from those
 * totals and writes each one to its textbox with two decimals.
 */
using System;
using System.Xml;
using System.Data;
using System.Web;

namespace DaldaTra
{ 
  public class report_financial_year : common0
  {
    ////////////////////////////////////////////////////////////////
    protected override void init_page()
    {
		// The year list is filled first so that the selection on the next line has an entry to
		// pick.
		set_dropdownlist_year_du( "DA3", 15, 1 );
		// Starts on the current calendar year, so the first report covers the financial year that
		// ends on 30 June of this year.
		set_dropdownlist( "DA3", (DateTime.Now.Year).ToString() );

          set_label( "BusinessName", get_information( SYS_INFO, "B_N" ) );

          // report reads the selected year from DA3, so it must run after the list is filled and
          // selected.
          report();
    }

    protected void OnYearChanged( Object s, EventArgs e )
    {
	    report();
    }
    ////////////////////////////////////////////////////////////////
    private int Get_first_year()
    {
          DataTable dt = get_table( "select Information from "+this.TableName() +" where PID="+BSF_LOWPOOL );
          XmlDocument xmldoc;
          
          if( dt != null && dt.Rows.Count > 0 )
          {
              xmldoc = get_xml_information( dt.Rows[0] );
              return Int32.Parse(GetItem( xmldoc, "Y_Y" ));
          }

          return -1;
    }
    ////////////////////////////////////////////////////////////////
    double[] LowPool = new double[50];
    private void report()
    {
          double total_sales=0, export_sales=0, gst_free_sales=0, input_taxed_sales=0;
          double total_payment=0, free_payment=0, input_taxed=0, gst_free_payment=0;
          double net_amount=0, net_all_amount=0, net_small_amount=0;
          double deduct_return = 0, deduct_manage = 0, show_1_code_w5 = 0, taxable_w1 = 0;
          double private_use=0;
          double payg2=0;
          double payg3=0, payg4=0, payg5=0, payg8=0, payg_w2=0, payg_w3=0;
          double deduct_time=0, pay_super=0;

          bool is_capital;
	      // A selected 2024 gives 1 July 2023 to 30 June 2024 as the bounds below.
	      int year = Int32.Parse(get_dropdownlist( "DA3" ));

	      DateTime dt1 = new DateTime( year-1,7,1 );
	      DateTime dt2 = new DateTime( year,6,30 );
          // The labels show the inclusive end date, before dt2 is moved on a day.
          set_label_value( "StartDate", dt1.ToString("d") );
          set_label_value( "EndDate", dt2.ToString("d") );

                  DataTable dt = get_table( "select * from "+ this.TableName()+" "+ GetWhere() );
                  // Moving dt2 to 1 July and testing dtx < dt2 keeps every time of day on 30 June;
                  // comparing with midnight on 30 June would drop records dated later that day.
                  dt2 = dt2.AddDays(1);

          // When no table comes back, report returns before writing any textbox, so the boxes keep
          // their earlier values.
          if( dt == null ) return;
          for( int i = 0; i < dt.Rows.Count; i++ )
          {
              XmlDocument xmldoc = get_xml_information( dt.Rows[i] );
              // This parse has no catch, so a row with a missing or unreadable D_T ends report
              // before any result is written.
              DateTime dtx = DateTime.Parse(GetItem( xmldoc, "D_T" ));
              if ( dtx >= dt1 && dtx < dt2 ) 
              {
	              // Receipt rows: a receipt is counted in at most one category total but always in
	              // total_sales; if R_A does not parse, the catch skips the whole row.
	              if( (int)dt.Rows[i]["PID"] == BSF_RECV )
	              {
                        try
                        {
                          double r = Double.Parse( GetItem( xmldoc, "R_A" ) );
                          switch (GetItem( xmldoc, "G_C" ))
                          {
                              case "Export Sales":
                                  export_sales += r;
                              break;
                              case "GST Free":
                                  gst_free_sales += r;
                              break;
                              case "Input Taxed Sales":
                                  input_taxed_sales += r;
                              break;
                          }
                          total_sales += r;
                        }
                        catch ( Exception )
                        { }
                    }
                    else if( (int)dt.Rows[i]["PID"] == BSF_PAYM )
                    {
                        // A C_P of "1" sends the payment to free_payment (G10) and any other value
                        // to total_payment (G11).
                        is_capital = (GetItem( xmldoc, "C_P" ) == "1");
                        try
                        {
                            // If P_A does not parse, this block adds nothing, but the second block
                            // from below still runs with P_A taken as 0.
                            double amount = Double.Parse( GetItem( xmldoc, "P_A" ) );
                            double private_percent = 0;
                            try
                            {
                                // A missing percentage counts as 0, so none of that payment is private use.
                                private_percent = Double.Parse( GetItem( xmldoc, "P_U" ) );
                            }
                            catch ( Exception )
                            { }
                            switch (GetItem( xmldoc, "G_C" ))
                            {
                                case "GST in Payment":
                                  // Only "GST in Payment" rows add private use; for example an
                                  // amount of 220 with P_U 25 adds 55 to G15.
                                  private_use += amount*private_percent/100;
                                  break;
                                case "GST Free":
                                  gst_free_payment += amount;
                                  break;
                                case "For Input Taxed Sales":
                                  input_taxed += amount;
                                  break;
                            }
                            if( is_capital ) free_payment += amount;
                            else              total_payment += amount;
                        }
                        catch ( Exception )
                        { }
                        // P_A, G_A and the rate are parsed again here, each falling back to 0 on
                        // its own, so one bad field does not block the others.
                        double P_A=0, G_A=0, rate;
                        try { P_A=Double.Parse( GetItem( xmldoc, "P_A" ) ); }catch(Exception) {}
                        net_amount  += P_A;

                        try { G_A=Double.Parse( GetItem( xmldoc, "G_A" ) ); }catch(Exception) {}
                        net_all_amount  += G_A;

                        try { rate=Double.Parse( GetItem( xmldoc, "P_U" ) ); }catch(Exception) {rate=0;}
                        deduct_return    += P_A*rate/100;
                        deduct_manage    += G_A*rate/100;


                        // The payment less G_A, reduced by the private share; P_A 1100, G_A 100
                        // and rate 20 give 1000 × 0.8 = 800.
                        double net_small = (P_A-G_A)*(1-rate/100);
                        if( is_capital )
                        {
                            show_1_code_w5 += net_small;
                            // The 1000 limit is inclusive, and only capital payments are tested
                            // against it; all capital payments still count in V3.
                            if( net_small <= 1000) net_small_amount += net_small;
                        }
                        else
                            taxable_w1 += net_small;
                    }
                    else if( (int)dt.Rows[i]["PID"] == BSF_Sales_Adjustment )
                    {
                        double amount = 0;
                        // Sales adjustment rows feed G7; an unreadable R_A counts as 0.
                        try {amount = Double.Parse( GetItem( xmldoc, "R_A" ) );}catch(Exception) {}
                        payg3 += amount;
                    }
                    else if( (int)dt.Rows[i]["PID"] == BSF_Purchases_Adjustment )
                    {
                        double amount = 0;
                        // Purchases adjustment rows feed G18; an unreadable P_A counts as 0.
                        try {amount = Double.Parse( GetItem( xmldoc, "P_A" ) );}catch(Exception) {}
                        payg8 += amount;
                    }
                    else if( (int)dt.Rows[i]["PID"] == BSF_DEPR )
                    {
	                    int yyyy = 0;
	                    int nnnn = 0;

	                    yyyy = Int32.Parse( GetItem( xmldoc, "N_N" ) );
	                    nnnn = Int32.Parse( GetItem( xmldoc, "Y_Y" ) );

	                    int syear = dt2.Year;
	                    if( syear >= nnnn && syear < (nnnn+yyyy) )
	                    {
		                    double r = Double.Parse( GetItem( xmldoc, "D_"+( syear-nnnn) ) );
		                    payg5 += r;
	                    }

	                    if( syear == (nnnn+yyyy-1) )
	                    {
		                    double r = Double.Parse( GetItem( xmldoc, "E_"+( syear-nnnn) ) );
		                    payg2 += r;
	                    }
                    }
                    else if( (int)dt.Rows[i]["PID"] == BSF_PAYGW )
                    {
                        double r = 0;
                        // PAYGW rows: P_A, W_2, W_4, W_3 and S_A are each parsed on their own, and
                        // a field that does not parse adds 0.
                        try {r = Double.Parse( GetItem( xmldoc, "P_A" ) );}catch ( Exception ){}
                        deduct_time += r;

                        r = 0;
                        try {r = Double.Parse( GetItem( xmldoc, "W_2" ) );}catch ( Exception ){}
                        payg_w2 += r;

                        r = 0;
                        try {r = Double.Parse( GetItem( xmldoc, "W_4" ) );}catch ( Exception ){}
                        payg4 += r;

                        r = 0;
                        try {r = Double.Parse( GetItem( xmldoc, "W_3" ) );}catch ( Exception ){}
                        payg_w3 += r;

                        r = 0;
                        try {r = Double.Parse( GetItem( xmldoc, "S_A" ) );}catch ( Exception ){}
                        pay_super += r;
                    }
              }
          }

          // Sales side: G5 = G2+G3+G4, G6 = G1−G5, G8 = G6+G7, G9 = G8/11; G1 1100 with G2 100 and
          // G7 0 gives G6 1000 and G9 90.91.
          double gst_1=total_sales;
          double gst_2=export_sales;
          double gst_3=gst_free_sales;
          double gst_4=input_taxed_sales;
          double gst_5=gst_2+gst_3+gst_4;
          double gst_6=gst_1-gst_5;

	      double gst_7=payg3;
	      double gst_8=gst_6+gst_7;
          double gst_9=gst_8/11;

          // Purchase side follows the same pattern: G12 = G10+G11, G16 = G13+G14+G15, G17 =
          // G12−G16, G19 = G17+G18, G20 = G19/11.
          double gst_10=free_payment;
          double gst_11=total_payment;
          double gst_12=gst_10+gst_11;

          double gst_13=input_taxed;
          double gst_14=gst_free_payment;
          double gst_15=private_use;
          double gst_16=gst_13+gst_14+gst_15;
          double gst_17=gst_12-gst_16;

          double gst_18=payg8;
          double gst_19=gst_17+gst_18;
          double gst_20=gst_19/11;

          // "F2" rounds each value to two decimals for display only; the sums above keep full
          // precision.
          set_textbox( "G1", gst_1.ToString("F2") );
          set_textbox( "G2", gst_2.ToString("F2") );
          set_textbox( "G3", gst_3.ToString("F2") );
          set_textbox( "G4", gst_4.ToString("F2") );
          set_textbox( "G5", gst_5.ToString("F2") );
          set_textbox( "G6", gst_6.ToString("F2") );
          set_textbox( "G7", gst_7.ToString("F2") );
          set_textbox( "G8", gst_8.ToString("F2") );
          set_textbox( "G9", gst_9.ToString("F2") );
          set_textbox( "G10", gst_10.ToString("F2") );
          set_textbox( "G11", gst_11.ToString("F2") );
          set_textbox( "G12", gst_12.ToString("F2") );
          set_textbox( "G13", gst_13.ToString("F2") );
          set_textbox( "G14", gst_14.ToString("F2") );
          set_textbox( "G15", gst_15.ToString("F2") );
          set_textbox( "G16", gst_16.ToString("F2") );
          set_textbox( "G17", gst_17.ToString("F2") );
          set_textbox( "G18", gst_18.ToString("F2") );
          set_textbox( "G19", gst_19.ToString("F2") );
          set_textbox( "G20", gst_20.ToString("F2") );

          set_textbox( "W1", deduct_time.ToString("F2") );
          set_textbox( "W2", payg_w2.ToString("F2") );
          set_textbox( "W4", payg4.ToString("F2") );
          set_textbox( "W3", payg_w3.ToString("F2") );
          // W5 is the sum of the three withheld totals, not a separately stored field.
          set_textbox( "W5", (payg_w2+payg_w3+payg4).ToString("F2") );
          set_textbox( "Super", pay_super.ToString("F2") );
          
          // V1 is all receipts, including export, GST-free and input-taxed ones, less G9.
          set_textbox( "V1", (total_sales-gst_9).ToString("F2") );
          set_textbox( "V2", (show_1_code_w5 + taxable_w1).ToString("F2") );
          set_textbox( "V3", show_1_code_w5.ToString("F2") );
          set_textbox( "V4", taxable_w1.ToString("F2") );
          set_textbox( "V5", net_small_amount.ToString("F2") );
          // V6 is 0.1875 of V5, so a V5 of 800 shows 150.00.
          set_textbox( "V6", (net_small_amount*0.1875).ToString("F2") );
    }

    ////////////////////////////////////////////////////////////////
    protected override string GetWhere()
    {
        // The OR group is bracketed so that a keyword condition appended after AND restricts all
        // five PIDs together.
        string where = "where (PID="+ BSF_RECV +" OR PID="+ BSF_PAYM +" OR PID="+ BSF_Sales_Adjustment +" OR PID="+ BSF_Purchases_Adjustment +" OR PID="+BSF_PAYGW+")";

	    string str = keyword_sql( "" );
        where = HttpUtility.HtmlEncode( where );

	    // keyword_sql's text is appended directly after " AND"; an empty result leaves the PID
	    // filter alone.
	    if( str != "" )
	        return where + " AND" + str;
	    else
	        return where;
    }
  }
}
