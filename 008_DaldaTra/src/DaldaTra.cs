/*
 * Builds report pages whose records each keep their details as named items in a per-row XML
 * document. Each detail_common1 subclass supplies a GetWhere clause that filters by PID. Its
 * bind_data walks the fetched rows, reads items with GetItem, and keeps rows by a date or year
 * test. It copies the kept rows into a fresh DataTable and pushes running totals to labels or text
 * boxes. The two import0 subclasses turn each file-path line into a new record with a skeleton XML
 * document. The depreciation and taxable-income pages set their hidden dt1/dt2 values in init_page
 * before calling BindData.
 */
using IXRANEX;
using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DaldaTra {
/// <summary>
/// Lists PID 100101 records, or PID 100104 when the Adj query value is 1, and totals amount, tax,
/// the P_U share, and a split of the remainder between C_P-flagged rows and the others.
/// </summary>
public class detail_payment : detail_common1 {
  /// <summary>
  /// Column names here must match the keys bind_data assigns, since indexing a DataRow by an
  /// unknown column name throws.
  /// </summary>
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("ID", Type.GetType("System.Int32"));
    dt.Columns.Add("DDate", Type.GetType("System.DateTime"));
    dt.Columns.Add("Title", Type.GetType("System.String"));
    dt.Columns.Add("Category", Type.GetType("System.String"));
    dt.Columns.Add("TaxCategory", Type.GetType("System.String"));
    dt.Columns.Add("Other", Type.GetType("System.String"));
    dt.Columns.Add("Payment", Type.GetType("System.Double"));
    dt.Columns.Add("Tax", Type.GetType("System.Double"));
    dt.Columns.Add("Capital", Type.GetType("System.String"));
    dt.Columns.Add("Private", Type.GetType("System.Double"));
    return dt;
  }
  /// <summary>
  /// dt1 and dt2 are inclusive bounds. Rows outside them add neither a grid row nor anything to the
  /// totals.
  /// </summary>
  protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
    double sum1 = 0;
    double sum2 = 0;
    double sum3 = 0;
    double sum4 = 0;
    double amount, tax, percent, private_amount;
    // These hold private_amount summed by the C_P flag. lowcost takes only flagged rows whose
    // private_amount is at most 1000.
    double capital = 0;
    double noncapital = 0;
    double lowcost = 0;
    bool is_capital;
      DataTable dt0 = TableFrame();
      for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      // DateTime.Parse has no fallback, so a missing or malformed D_T propagates out of bind_data
      // instead of skipping the row.
      DateTime dt3 = DateTime.Parse(GetItem(doc, "D_T"));
      // A record stamped later in the day than dt2's time of day, on the end date, compares
      // greater and is left out.
      if (dt3 >= dt1 && dt3 <= dt2) {
        DataRow dr = dt0.NewRow();
        dr["ID"] = dt.Rows[i]["ID"];
        dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
        dr["Title"] = dt.Rows[i]["Title"];
        dr["Category"] = GetItem(doc, "P_C");
        dr["TaxCategory"] = GetItem(doc, "G_C");
        // The raw string goes into a Double column, so the DataRow converts it on assignment;
        // empty or non-numeric text throws here, while the sum below falls back to zero.
        dr["Payment"] = GetItem(doc, "P_A");
        dr["Tax"] = GetItem(doc, "G_A");
        is_capital = GetItem(doc, "C_P")=="1";
        dr["Capital"] = GetItem(doc, "C_P")=="1" ? "Yes" : "No";
        dr["Private"] = 0;
        // P_U is read as a percentage: 25 is stored as 0.25. A missing or unparsable value leaves
        // the 0 assigned above.
        try {dr["Private"] = double.Parse(GetItem(doc, "P_U"))/100;} catch (Exception e4) {}
        dr["Other"] = GetItem(doc, "O_I");
        amount = 0;
        // amount is reset to 0 first, so a failed parse adds nothing instead of the previous row's
        // value.
        try {amount = double.Parse(GetItem(doc, "P_A"));} catch (Exception e1) {}
        sum1 = sum1 + amount;
        tax = 0;
        try {tax = double.Parse(GetItem(doc, "G_A"));} catch (Exception e2) {}
        sum2 = sum2 + tax;
        percent = 0;
        try {percent = double.Parse(GetItem(doc, "P_U"));} catch (Exception e3) {}
        // Example: amount 110, tax 10 and P_U 25 add 27.5 to sum3 and 2.5 to sum4, and give
        // private_amount (110-10)*0.75 = 75.
        sum3 = sum3+amount*percent/100;
        sum4 = sum4+tax*percent/100;
        private_amount = (amount-tax)*(1-percent/100);
        if (is_capital) {
          capital = capital + private_amount;
          // The 1000 threshold is checked against the reduced private_amount, not the raw P_A.
          if (private_amount<=1000) lowcost = lowcost + private_amount;
        } else {
          noncapital = noncapital + private_amount;
        }
        dt0.Rows.Add(dr);
      }
    }
    // TotalRecords counts every fetched row, including those the date test skipped.
    set_label("TotalRecords", dt.Rows.Count.ToString());
    set_label("StartDate", dt1.ToString("d"));
    set_label("EndDate", dt2.ToString("d"));
    set_label("TotalAmount", sum1.ToString("F2"));
    set_label("TotalTax", sum2.ToString("F2"));
    set_label("TotalPrivate", sum3.ToString("F2"));
    set_label("TotalPrivateTax", sum4.ToString("F2"));
    set_label("BCapital", capital.ToString("F2"));
    set_label("BNCapital", noncapital.ToString("F2"));
    set_label("BTotal", (capital+noncapital).ToString("F2"));
    set_label("LowCost", lowcost.ToString("F2"));
    // Decline is lowcost times the fixed factor 0.1875; for example, 800 gives 150.00.
    set_label("Decline", (lowcost*0.1875).ToString("F2"));
    if (Request.QueryString["Adj"]=="1") set_label("TAdj", "Purchases Adjustment");
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID=100101)";
    // Adj=1 replaces the PID filter rather than adding to it.
    if (Request.QueryString["Adj"]=="1") sql = "where (PID=100104)";
    string keyword = keyword_sql(get_textbox("Keyword"));
    // The keyword clause is joined after " AND" with no space added in between.
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
/// <summary>
/// Lists PID 100100 records, or PID 100103 when Adj is 1, in the date range and totals R_A, G_A and
/// their difference.
/// </summary>
public class detail_receipt : detail_common1 {
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("ID", Type.GetType("System.Int32"));
    dt.Columns.Add("DDate", Type.GetType("System.DateTime"));
    dt.Columns.Add("Title", Type.GetType("System.String"));
    dt.Columns.Add("Category", Type.GetType("System.String"));
    dt.Columns.Add("TaxCategory", Type.GetType("System.String"));
    dt.Columns.Add("Other", Type.GetType("System.String"));
    dt.Columns.Add("Receipt", Type.GetType("System.Double"));
    dt.Columns.Add("Tax", Type.GetType("System.Double"));
    dt.Columns.Add("Bankings", Type.GetType("System.Double"));
    return dt;
  }
  protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
    double sum1 = 0;
    double sum2 = 0;
    double amount;
    DataTable dt0 = TableFrame();
      for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      DateTime dt3 = DateTime.Parse(GetItem(doc, "D_T"));
      if (dt3 >= dt1 && dt3 <= dt2) {
        DataRow dr = dt0.NewRow();
        dr["ID"] = dt.Rows[i]["ID"];
        dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
        dr["Title"] = dt.Rows[i]["Title"];
        dr["Category"] = GetItem(doc, "R_C");
        dr["TaxCategory"] = GetItem(doc, "G_C");
        dr["Receipt"] = GetItem(doc, "R_A");
        dr["Tax"] = GetItem(doc, "G_A");
        dr["Other"] = GetItem(doc, "O_I");
        amount = 0;
        try {amount = double.Parse(GetItem(doc, "R_A"));} catch (Exception e1) {}
        sum1 = sum1 + amount;
        // amount is reused for G_A. Resetting it keeps a failed parse from re-adding the R_A value
        // just summed.
        amount = 0;
        try {amount = double.Parse(GetItem(doc, "G_A"));} catch (Exception e2) {}
        sum2 = sum2 + amount;
        dt0.Rows.Add(dr);
      }
    }
    // This count covers all fetched rows, not just those in range.
    set_label("TotalRecords", dt.Rows.Count.ToString());
    set_label("StartDate", dt1.ToString("d"));
    set_label("EndDate", dt2.ToString("d"));
    set_label("TotalAmount", sum1.ToString("F2"));
    set_label("TotalTax", sum2.ToString("F2"));
    // Receipts minus tax; for example, 1100 with tax 100 shows 1000.00.
    set_label("TotalBusinessSales", (sum1-sum2).ToString("F2"));
    if (Request.QueryString["Adj"]=="1") set_label("TAdj", "Sales Adjustment");
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID=100100)";
    if (Request.QueryString["Adj"]=="1") sql = "where (PID=100103)";
    string keyword = keyword_sql(get_textbox("Keyword"));
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
/// <summary>
/// Shows, for each record whose term covers the selected year, its opening, decline and closing
/// values for that year, and totals the decline.
/// </summary>
public class detail_depreciation : detail_common1 {
  /// <summary>
  /// set_year parses the selected year, so the list is filled and set to the current year first.
  /// </summary>
  protected override void init_page() {
    set_dropdownlist_year_du("DA3", 15, 15);
    set_dropdownlist("DA3", DateTime.Now.Year.ToString());
    set_label("BusinessName", get_information(SYS_INFO, "B_N"));
    set_hidden_value("sort", "Title");
    set_year();
    BindData();
  }
  /// <summary>
  /// Year Y maps to the span from 1 July of Y-1 to 30 June of Y. Both ends are written to hidden
  /// fields as DateTime.ToString text.
  /// </summary>
  void set_year() {
    int year = int.Parse(get_dropdownlist("DA3"));
    DateTime dt1 = new DateTime(year-1,7,1);
    DateTime dt2 = new DateTime(year,6,30);
    set_hidden_value("dt1", dt1.ToString());
    set_hidden_value("dt2", dt2.ToString());
  }
  /// <summary>
  /// Repeats init_page's last two steps whenever the year list changes.
  /// </summary>
  protected void OnYearChanged(object s, EventArgs e) {
    set_year();
    BindData();
  }
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("ID", Type.GetType("System.Int32"));
    dt.Columns.Add("Title", Type.GetType("System.String"));
    dt.Columns.Add("Open", Type.GetType("System.Double"));
    dt.Columns.Add("Decline", Type.GetType("System.Double"));
    dt.Columns.Add("Close", Type.GetType("System.Double"));
    dt.Columns.Add("Other", Type.GetType("System.String"));
    return dt;
  }
  /// <summary>
  /// Rows are not filtered by D_T. A record qualifies when dt2's year lies in its N_N-year span
  /// starting at Y_Y. For example, start S and term 3 with end S+2 gives offset 2 and reads C_2,
  /// D_2 and E_2; end S+3 is excluded.
  /// </summary>
  protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
    double sum1 = 0;
    DataTable dt0 = TableFrame();
      for (int i = 0; i < dt.Rows.Count; i++) {
        XmlDocument doc = get_xml_information(dt.Rows[i]);
        // int.Parse has no fallback, so a record lacking N_N or Y_Y throws out of bind_data.
        int term = int.Parse(GetItem(doc, "N_N"));
        int start = int.Parse(GetItem(doc, "Y_Y"));
        int end = dt2.Year;
        if (end>=start && end<start+term) {
          DataRow dr = dt0.NewRow();
          dr["ID"] = dt.Rows[i]["ID"];
          dr["Title"] = dt.Rows[i]["Title"];
          // Item names are built by concatenating the offset, giving C_0, C_1 and so on. These
          // parses also have no zero fallback.
          dr["Open"] = double.Parse(GetItem(doc, "C_"+(end-start)));
          dr["Decline"] = double.Parse(GetItem(doc, "D_"+(end-start)));
          dr["Close"] = double.Parse(GetItem(doc, "E_"+(end-start)));
          // The value is read back from the row; the Double column already holds a boxed double,
          // so the cast succeeds.
          sum1 += (double)dr["Decline"];
          dt0.Rows.Add(dr);
        }
      }
    set_label_value("TotalRecords", dt.Rows.Count.ToString());
    set_label_value("StartDate", dt1.ToShortDateString());
    set_label_value("EndDate", dt2.ToShortDateString());
    set_label_value("TotalAmount", sum1.ToString("F2"));
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID="+BSF_DEPR+")";
    return sql;
  }
}
/// <summary>
/// Produces one row per period year, showing receipts and payments net of G_A, spread-out D_ items,
/// and the resulting difference.
/// </summary>
public class detail_taxable_income : detail_common1 {
  /// <summary>
  /// The first and last D_T dates move back a year when their month precedes F_M, so each names the
  /// year its period starts in. For example, with F_M 7 a March date moves to the previous year and
  /// an August date stays put.
  /// </summary>
  protected override void init_page() {
    set_hidden_value("sort", "DDate");
    set_label("BusinessName", get_information(SYS_INFO, "B_N"));
    DateTime d1 = get_first_date(GetWhere(), "D_T");
    DateTime d2 = get_last_date(GetWhere(), "D_T");
    // F_M is parsed without a fallback, so a missing option throws.
    int month = int.Parse(get_information(BSF_OPTS, "F_M"));
    if (d1.Month<month) d1 = d1.AddYears(-1);
    if (d2.Month<month) d2 = d2.AddYears(-1);
    set_date_dropdownlist("DA3", "DA2", "DA1", 30);
    set_date("DA3", "DA2", "DA1", d1);
    set_date_dropdownlist("DB3", "DB2", "DB1", 30);
    set_date("DB3", "DB2", "DB1", d2);
    set_hidden_value("dt1", d1.ToString());
    set_hidden_value("dt2", d2.ToString());
    BindData();
  }
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("DDate", Type.GetType("System.String"));
    dt.Columns.Add("Receipt", Type.GetType("System.Double"));
    dt.Columns.Add("Payment", Type.GetType("System.Double"));
    dt.Columns.Add("Depreciation", Type.GetType("System.Double"));
    dt.Columns.Add("TaxableIncome", Type.GetType("System.Double"));
    return dt;
  }
  /// <summary>
  /// An empty override means the base class's grid handling at this point does not run for this
  /// summary table.
  /// </summary>
  protected override void HideEdit(DataGrid grid) {
  }
  /// <summary>
  /// Records are folded into buckets indexed by year offset from dt1_0.Year. Only the Year parts of
  /// dt1_0 and dt2_0 are used.
  /// </summary>
  protected override DataTable bind_data(DataTable dt, DateTime dt1_0, DateTime dt2_0) {
    int month = int.Parse(get_information(BSF_OPTS, "F_M"));
    // The range is whole calendar years unless F_M is 7. In that case it runs from 1 July of the
    // start year to 30 June after the end year. Other F_M values keep calendar bounds but still
    // shift j below.
    DateTime dt1 = new DateTime(dt1_0.Year, 1, 1);
    DateTime dt2 = new DateTime(dt2_0.Year, 12, 31);
    if (month==7) dt1 = new DateTime(dt1_0.Year, 7, 1);
    if (month==7) dt2 = new DateTime(dt2_0.Year+1, 6, 30);
    DataTable dt0 = TableFrame();
    // For example, start year Y and end year Y+2 give 3 buckets. A reversed range returns the
    // empty table.
    int term = dt2_0.Year-dt1_0.Year+1;
    if (term<1) return dt0;
    double[] r1 = new double[term];
    double[] r2 = new double[term];
    double[] r3 = new double[term];
    int j;
    for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      DateTime d1 = DateTime.Parse(GetItem(doc, "D_T"));
      if (d1>=dt1 && d1<=dt2) {
        // With F_M 7 and start year Y, a March date in Y+1 gives 1, then drops to 0 because 3 < 7,
        // placing it in the period that began in July of Y.
        j = d1.Year-dt1_0.Year;
        if (d1.Month<month) j--;
        string amount = GetItem(doc, "G_A");
        // An empty G_A counts as zero so it can be subtracted below.
        if (amount=="") amount = "0";
        string r0_1 = GetItem(doc, "R_A");
        string r0_2 = GetItem(doc, "P_A");
        string r0_3 = GetItem(doc, "N_N");
        // A record with both R_A and P_A adds to both buckets, each net of the same G_A.
        // Non-numeric text throws here.
        if (r0_1!="") r1[j] = r1[j] + double.Parse(r0_1) - double.Parse(amount);
        if (r0_2!="") r2[j] = r2[j] + double.Parse(r0_2) - double.Parse(amount);
        // This sits inside the D_T range test, so a term record dated outside the range adds no
        // depreciation even to buckets its term covers.
        if (r0_3!="") {
          for (int n0 = 0; n0 < term; n0++) {
            // n is the record's year offset for bucket n0. With F_M 7, bucket 0 uses year Y+1, so
            // Y_Y = Y+1 gives n 0 in bucket 0 and n 1 in bucket 1. Offsets outside 0 to N_N-1 add
            // nothing.
            int n = dt1_0.Year+n0+(month==7 ? 1 : 0)-int.Parse(GetItem(doc, "Y_Y"));
            if (n>=0 && n<int.Parse(r0_3)) r3[n0] = r3[n0] + double.Parse(GetItem(doc, "D_"+n));
          }
          // k comes from the same D_T as j, so whenever A_M is present it is deducted from the
          // payments of the record's own bucket.
          string r0_3_minus = GetItem(doc, "A_M");
          if (r0_3_minus!="") {
            DateTime d2 = DateTime.Parse(GetItem(doc, "D_T"));
            int k = d2.Year-dt1_0.Year;
            if (d2.Month<month) k--;
            if (k==j) r2[j] = r2[j] - double.Parse(r0_3_minus);
          }
        }
      }
    }
    // For example, receipts 5000, payments 2000 and depreciation 500 give 2500. DDate holds only
    // the bucket's starting year as text.
    for (int i = 0; i < term; i++) {
      DataRow dr = dt0.NewRow();
      dr["DDate"] = (dt1_0.Year+i).ToString();
      dr["Receipt"] = r1[i];
      dr["Payment"] = r2[i];
      dr["Depreciation"] = r3[i];
      dr["TaxableIncome"] = r1[i]-r2[i]-r3[i];
      dt0.Rows.Add(dr);
    }
    set_label_value("TotalRecords", dt.Rows.Count.ToString());
    set_label_value("StartDate", dt1_0.Year.ToString());
    set_label_value("EndDate", dt2_0.Year.ToString());
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID=100100 OR PID=100101 OR PID=100102)";
    // An empty keyword is passed instead of textbox text, and the result is still checked before
    // being appended.
    string keyword = keyword_sql("");
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
/// <summary>
/// Lists receipt and payment records carrying either of two G_C values, and totals amounts and G_A
/// per side with their balances.
/// </summary>
public class detail_gst : detail_common1 {
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("ID", Type.GetType("System.Int32"));
    dt.Columns.Add("DDate", Type.GetType("System.DateTime"));
    dt.Columns.Add("Title", Type.GetType("System.String"));
    dt.Columns.Add("Category", Type.GetType("System.String"));
    dt.Columns.Add("TaxCategory", Type.GetType("System.String"));
    dt.Columns.Add("Other", Type.GetType("System.String"));
    // These amount columns are strings, so item text is shown as stored with no numeric
    // conversion.
    dt.Columns.Add("Receipt", Type.GetType("System.String"));
    dt.Columns.Add("Payment", Type.GetType("System.String"));
    dt.Columns.Add("Tax", Type.GetType("System.String"));
    return dt;
  }
  protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
    double r1 = 0;
    double r2 = 0;
    double r3;
    double r9 = 0;
    double r10 = 0;
    DataTable dt0 = TableFrame();
      for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      DateTime dt3 = DateTime.Parse(GetItem(doc, "D_T"));
      if (dt3 >= dt1 && dt3 <= dt2) {
        DataRow dr = dt0.NewRow();
        dr["ID"] = dt.Rows[i]["ID"];
        dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
        dr["Title"] = dt.Rows[i]["Title"];
        // P_C is used when non-empty; otherwise R_C is used.
        dr["Category"] = GetItem(doc, "P_C")!="" ? GetItem(doc, "P_C") : GetItem(doc, "R_C");
        dr["TaxCategory"] = GetItem(doc, "G_C");
        dr["Receipt"] = GetItem(doc, "R_A");
        dr["Payment"] = GetItem(doc, "P_A");
        dr["Tax"] = GetItem(doc, "G_A");
        dr["Other"] = GetItem(doc, "O_I");
        r3 = 0;
        try {r3 = double.Parse(GetItem(doc, "G_A"));} catch (Exception e1) {}
        // G_A is split by PID into r9 and r10, while R_A and P_A add to r1 and r2 whatever the
        // PID.
        if ((int)dt.Rows[i]["PID"]==BSF_RECV) r9 += r3;
        if ((int)dt.Rows[i]["PID"]==BSF_PAYM) r10 += r3;
        r3 = 0;
        try {r3 = double.Parse(GetItem(doc, "R_A"));} catch (Exception e1) {}
        r1 = r1 + r3;
        r3 = 0;
        try {r3 = double.Parse(GetItem(doc, "P_A"));} catch (Exception e2) {}
        r2 = r2 + r3;
        dt0.Rows.Add(dr);
      }
    }
    set_label_value("TotalRecords", dt.Rows.Count.ToString());
    set_label_value("StartDate", dt1.ToString("d"));
    set_label_value("EndDate", dt2.ToString("d"));
    set_label_value("TotalR", r1.ToString("F2"));
    set_label_value("TotalP", r2.ToString("F2"));
    set_label_value("TotalB", (r1-r2).ToString("F2"));
    set_label_value("TaxR", r9.ToString("F2"));
    set_label_value("TaxP", r10.ToString("F2"));
    set_label_value("TaxB", (r9-r10).ToString("F2"));
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID=100100 OR PID=100101)";
    // Matches the two G_C values as text inside the Information column. HtmlEncode then turns the
    // clause's angle brackets into entities, and the keyword part is appended after encoding.
    sql = sql + " AND (Information Like '%<G_C>GST in Receipt</G_C>%' OR Information Like '%<G_C>GST in Payment</G_C>%')";
    string keyword = keyword_sql(get_textbox("Keyword"));
    sql = System.Web.HttpUtility.HtmlEncode(sql);
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
/// <summary>
/// Lists BSF_PAYGW records in range and totals P_A, the three W_ items, and S_A.
/// </summary>
public class detail_paygw : detail_common1 {
  DataTable TableFrame() {
    DataTable dt = new DataTable();
    dt.Columns.Add("ID", Type.GetType("System.Int32"));
    dt.Columns.Add("DDate", Type.GetType("System.DateTime"));
    dt.Columns.Add("Title", Type.GetType("System.String"));
    dt.Columns.Add("PaymentType", Type.GetType("System.String"));
    dt.Columns.Add("Payment", Type.GetType("System.Double"));
    dt.Columns.Add("W2", Type.GetType("System.Double"));
    dt.Columns.Add("W4", Type.GetType("System.Double"));
    dt.Columns.Add("W3", Type.GetType("System.Double"));
    dt.Columns.Add("Super", Type.GetType("System.Double"));
    dt.Columns.Add("Other", Type.GetType("System.String"));
    return dt;
  }
  protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
    double sum1 = 0;
    double sum2 = 0;
    double sum3 = 0;
    double amount;
      DataTable dt0 = TableFrame();
      for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      DateTime dt3 = DateTime.Parse(GetItem(doc, "D_T"));
      if (dt3 >= dt1 && dt3 <= dt2) {
        DataRow dr = dt0.NewRow();
        dr["ID"] = dt.Rows[i]["ID"];
        dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
        dr["Title"] = dt.Rows[i]["Title"];
        dr["PaymentType"] = GetItem(doc, "P_T");
        dr["Payment"] = GetItem(doc, "P_A");
        dr["W2"] = GetItem(doc, "W_2");
        dr["W4"] = GetItem(doc, "W_4");
        dr["W3"] = GetItem(doc, "W_3");
        dr["Super"] = GetItem(doc, "S_A");

        amount = 0;
        try {amount = double.Parse(GetItem(doc, "P_A"));} catch (Exception e1) {}
        sum1 = sum1 + amount;
        amount = 0;
        // The three W_ items parse in one try, so if any one fails the row adds zero to sum2, not
        // the parts that did parse.
        try {amount = double.Parse(GetItem(doc, "W_2"))+double.Parse(GetItem(doc, "W_4"))+double.Parse(GetItem(doc, "W_3"));} catch (Exception e2) {}
        sum2 = sum2 + amount;
        amount = 0;
        try {amount = double.Parse(GetItem(doc, "S_A"));} catch (Exception e3) {}
        sum3 = sum3 + amount;
        dt0.Rows.Add(dr);
      }
    }
    set_label("TotalRecords", dt.Rows.Count.ToString());
    set_label("StartDate", dt1.ToString("d"));
    set_label("EndDate", dt2.ToString("d"));
    set_label("TotalAmount", sum1.ToString("F2"));
    set_label("TotalTax", sum2.ToString("F2"));
    set_label("TotalSuper", sum3.ToString("F2"));
    return dt0;
  }
  protected override string GetWhere() {
    string sql = "where (PID="+BSF_PAYGW+")";
    string keyword = keyword_sql(get_textbox("Keyword"));
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
/// <summary>
/// Adds a BSF_RECV record for each imported path line. The record is titled by the file name
/// without its extension and linked under the hdir hidden value.
/// </summary>
public class import_r : IXRANEX.import0 {
  /// <summary>
  /// For an existing title, "No Import" skips the line, "New Virsion" adds a second record with the
  /// same title, and any other option adds nothing; a new title is always added. The lookup
  /// compares against the HTML-encoded title.
  /// </summary>
  protected override void add_link(string line) {
    line = line.Replace("\r", "");
    string title = Path.GetFileNameWithoutExtension(line);
    // For example, line "scans/inv1.pdf" gives title "inv1" and link hdir + "/inv1.pdf".
    string link = get_hidden_value("hdir")+"/"+Path.GetFileName(line);
    string option = get_radiobuttonlist("ImportOption");
    string sql = "select Title from "+TableName()+" Where Title=?";
    if (tb_existed(sql, HttpUtility.HtmlEncode(title))) {
      if (option=="No Import") return;
      if (option=="New Virsion") on_add_with_title_pid_info(title, BSF_RECV, CreateInfo(link));
    } else {
      on_add_with_title_pid_info(title, BSF_RECV, CreateInfo(link));
    }
  }
  /// <summary>
  /// New records start with D_T as today's long date text, amounts of 0.00, empty categories and
  /// I_V as the link. The receipt listing later reads D_T back with DateTime.Parse.
  /// </summary>
  string CreateInfo(string iv_link) {
    XmlDocument doc = new XmlDocument();
    string xml_info = @"<root></root>";
    doc.Load(new StringReader(xml_info));
    AddItem(doc, "D_T", DateTime.Now.ToLongDateString());
    AddItem(doc, "R_C", "");
    AddItem(doc, "R_A", "0.00");
    AddItem(doc, "G_C", "");
    AddItem(doc, "G_A", "0.00");
    AddItem(doc, "I_V", iv_link);
    AddItem(doc, "O_I", "");
    StringWriter sw = new StringWriter();
    doc.Save(sw);
    return sw.ToString();
  }
}
/// <summary>
/// Same as import_r, but adds BSF_PAYM records with P_ items in place of R_ items.
/// </summary>
public class import_p : IXRANEX.import0 {
  protected override void add_link(string line) {
    // Both line-break characters are removed, so the parsed title and link carry neither.
    line = line.Replace("\r", "");
    line = line.Replace("\n", "");
    string title = Path.GetFileNameWithoutExtension(line);
    string link = get_hidden_value("hdir")+"/"+Path.GetFileName(line);
    string option = get_radiobuttonlist("ImportOption");
    string sql = "select Title from "+TableName()+" Where Title=?";
    if (tb_existed(sql, HttpUtility.HtmlEncode(title))) {
      if (option=="No Import") return;
      if (option=="New Virsion") on_add_with_title_pid_info(title, BSF_PAYM, CreateInfo(link));
    } else {
      on_add_with_title_pid_info(title, BSF_PAYM, CreateInfo(link));
    }
  }
  string CreateInfo(string iv_link) {
    XmlDocument doc = new XmlDocument();
    string xml_info = @"<root></root>";
    doc.Load(new StringReader(xml_info));
    AddItem(doc, "D_T", DateTime.Now.ToLongDateString());
    AddItem(doc, "P_C", "");
    AddItem(doc, "P_A", "0.00");
    AddItem(doc, "G_C", "");
    AddItem(doc, "G_A", "0.00");
    AddItem(doc, "I_V", iv_link);
    AddItem(doc, "O_I", "");
    StringWriter sw = new StringWriter();
    doc.Save(sw);
    return sw.ToString();
  }
}
/// <summary>
/// Fills text boxes G1 to G20 from in-range receipt, payment and adjustment records.
/// </summary>
public class report_gst : detail_common1 {
  /// <summary>
  /// The range is widened to whole months. Sums are truncated to int before the box arithmetic, and
  /// null is returned, so no table is produced.
  /// </summary>
  protected override DataTable bind_data(DataTable dt, DateTime dt1_0, DateTime dt2_0) {
    DateTime dt1 = month_begin(dt1_0);
    DateTime dt2 = month_end(dt2_0);
    double r1 = 0;
    double r1_1 = 0;
    double r1_2 = 0;
    double r1_3 = 0;
    double r2 = 0;
    double r3 = 0;
    double r3_1 = 0;
    double r4 = 0;
    double r4_1 = 0;
    double r4_2 = 0;
    double r4_3 = 0;
    double r5;
    double r5_1;
    string r6;
    bool r6_1;
    for (int i = 0; i < dt.Rows.Count; i++) {
      XmlDocument doc = get_xml_information(dt.Rows[i]);
      DateTime ddate = DateTime.Parse(GetItem(doc, "D_T"));
      if (ddate >= dt1 && ddate <= dt2) {
        if ((int)dt.Rows[i]["PID"]==BSF_RECV) {
          // A receipt whose R_A fails to parse is dropped by the empty catch before any sum
          // changes.
          try {
            r5 = double.Parse(GetItem(doc, "R_A"));
            r6 = GetItem(doc, "G_C");
            // Only the three listed G_C values get sub-totals, but every parsed receipt adds to
            // r1.
            switch (r6) {
              case "Export Sales":
                r1_1 = r1_1 + r5;
                break;
              case "GST Free":
                r1_2 = r1_2 + r5;
                break;
              case "Input Taxed Sales":
                r1_3 = r1_3 + r5;
                break;
            }
            r1 = r1 + r5;
          } catch {}
        } else if ((int)dt.Rows[i]["PID"]==BSF_PAYM) {
          try {
            r5 = double.Parse(GetItem(doc, "P_A"));
            r5_1 = 0;
            try {r5_1 = double.Parse(GetItem(doc, "P_U"));} catch {}
            r6_1 = GetItem(doc, "C_P")=="1";
            r6 = GetItem(doc, "G_C");
            switch (r6) {
              case "GST in Payment":
                // Only the P_U share counts; for example, 200 at P_U 30 adds 60, and a missing P_U
                // adds 0.
                r3_1 = r3_1 + r5*r5_1/100;
                break;
              case "GST Free":
                r4_1 = r4_1 + r5;
                break;
              case "For Input Taxed Sales":
                r4_2 = r4_2 + r5;
                break;
            }
            // Every parsed payment goes to r4_3 when C_P is "1" and to r3 otherwise, independent
            // of the G_C switch.
            if (r6_1) r4_3 = r4_3 + r5; else r3 = r3 + r5;
          } catch {}
        } else if ((int)dt.Rows[i]["PID"]==BSF_Sales_Adjustment) {
          // Adjustment branches have no try, so an unparsable amount throws out of bind_data.
          r5 = double.Parse(GetItem(doc, "R_A"));
          r2 = r2 + r5;
        } else if ((int)dt.Rows[i]["PID"]==BSF_Purchases_Adjustment) {
          r5 = double.Parse(GetItem(doc, "P_A"));
          r4 = r4 + r5;
        }
      }
    }
    set_label_value("StartDate", dt1.ToString("d"));
    set_label_value("EndDate", dt2.ToString("d"));
    // Casting truncates toward zero, so 1234.99 becomes 1234, and derived boxes add truncated
    // parts.
    int gst_1 = (int)r1;
    int gst_2 = (int)r1_1;
    int gst_3 = (int)r1_2;
    int gst_4 = (int)r1_3;
    int gst_5 = gst_2+gst_3+gst_4;
    int gst_6 = gst_1-gst_5;
    int gst_7 = (int)r2;
    int gst_8 = gst_6+gst_7;
    // Integer division also truncates: 1100 and 1105 both give 100.
    int gst_9 = gst_8/11;
    int gst_10 = (int)r4_3;
    int gst_11 = (int)r3;
    int gst_12 = gst_10+gst_11;
    int gst_13 = (int)r4_2;
    int gst_14 = (int)r4_1;
    int gst_15 = (int)r3_1;
    int gst_16 = gst_13+gst_14+gst_15;
    // G17 is G12 less G16, and G19 then adds the truncated r4 to it.
    int gst_17 = gst_12-gst_16;
    int gst_18 = (int)r4;
    int gst_19 = gst_17+gst_18;
    int gst_20 = gst_19/11;
    set_textbox("G1", gst_1.ToString());
    set_textbox("G2", gst_2.ToString());
    set_textbox("G3", gst_3.ToString());
    set_textbox("G4", gst_4.ToString());
    set_textbox("G5", gst_5.ToString());
    set_textbox("G6", gst_6.ToString());
    set_textbox("G7", gst_7.ToString());
    set_textbox("G8", gst_8.ToString());
    set_textbox("G9", gst_9.ToString());
    set_textbox("G10", gst_10.ToString());
    set_textbox("G11", gst_11.ToString());
    set_textbox("G12", gst_12.ToString());
    set_textbox("G13", gst_13.ToString());
    set_textbox("G14", gst_14.ToString());
    set_textbox("G15", gst_15.ToString());
    set_textbox("G16", gst_16.ToString());
    set_textbox("G17", gst_17.ToString());
    set_textbox("G18", gst_18.ToString());
    set_textbox("G19", gst_19.ToString());
    set_textbox("G20", gst_20.ToString());
    return null;
  }
  protected override string GetWhere() {
    // This PID list is HTML-encoded before any keyword part is added.
    string sql = "where (PID=100100 OR PID=100101 OR PID=100103 OR PID=100104)";
    string keyword = keyword_sql("");
    sql = HttpUtility.HtmlEncode(sql);
    if (keyword!="") return sql+" AND"+keyword;
    else return sql;
  }
}
}// namespace
