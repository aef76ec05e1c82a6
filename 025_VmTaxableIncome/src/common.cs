/*
 * Web pages for recording income, expense and depreciation entries and reporting them over a date
 * range, all sharing common0's Page_Load flow. Each entry is saved as an XML string of short keyed
 * items built by a CreateInfo override, and read back by SetPage when a page opens an existing
 * row. The detail classes parse the same keys (D_T, I_A, E_A, T_A, N_N, Y_Y, D_n) to filter rows
 * by date and add up totals. On a first request common0 runs Lp through a VmApp held in
 * application state, then the subclass's init_page, then step_copy; postbacks go to step_inc
 * instead. Depreciation pages store a computed per-year schedule that detail_depreciation and
 * detail_taxable_income later read by financial year.
 */
namespace VmTaxableIncome
{
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

public class common0 : IXRANEX.base1 {

    protected int SYS_INFO = 101150;
    /// <summary>
    /// Set once per app domain, when the class is first used, so Lp can report minutes elapsed
    /// since then rather than since the current request.
    /// </summary>
    private static DateTime dt0 = DateTime.Now;
    private string appstr = "VM Taxable Income";

    /// <summary>
    /// Only the first request runs Lp and init_page. When Lp returns false it has already
    /// redirected, so init_page and step_copy are skipped.
    /// </summary>
    void Page_Load()
    {
        if (!IsPostBack)
        { 
            if (!Lp()) return;
            init_page();
            step_copy();
        }
        else step_inc();
    }
 
    protected virtual void init_page() {}

    /// <summary>
    /// Returns true at once when VmApp.Lp0 succeeds for this assembly. Otherwise the result falls
    /// to within_limit with the given count, which the OnAdd handlers pass as 20 for income and
    /// expense and 100 for depreciation.
    /// </summary>
    protected bool MessageNum(int Num)
    {
        VmApp mapp=GetApp();
        if (mapp.Lp0(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)) return true;
        return within_limit(Num);
    }

    protected bool Lp()
    {
       VmApp mapp=GetApp();
       if (mapp.Lp(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name)) 
       {
           DateTime t1=DateTime.Now; 
           // Ticks are 100 ns units, so dividing by 10000, 1000 and 60 gives whole minutes. For
           // example, 54,000,000,000 ticks become 5,400,000 ms, then 5400 s, then 90 minutes.
           long x = (t1.Ticks-dt0.Ticks) / 10000L/1000L/60L;
           // A non-empty get_Msg text is put into the script as the License value. Otherwise the
           // script carries the module name and the elapsed minutes T.
           if (mapp.get_Msg().Length>0) License = "<Script language=JavaScript>License='" + mapp.get_Msg() + "'</Script>";
           else License = "<Script language=JavaScript>Module='"+appstr+"';T=" + x.ToString() +";License='Trial'</Script>";
           return true;
       }
       else
       {
           Response.Redirect(Request.ApplicationPath+"/logging/trial.aspx?app="+appstr);
           return false;
       }
    }
    /// <summary>
    /// Keeps one VmApp per application under the appstr key, created on first use. Every page that
    /// derives from common0 shares that instance.
    /// </summary>
    private VmApp GetApp()
    {
        if (Application[appstr]==null) Application[appstr]=new VmApp(); 
        return (VmApp)Application[appstr];
    }

}

/// <summary>
/// Holds the assembly name and three random 256-byte arrays handed to the base class's first, Loop2
/// and Loop0. Lp and Lp0 only consult the base when the name they are given equals this assembly's
/// name.
/// </summary>
public sealed class VmApp : IXRANEX.VmObject
{
    /// <summary>
    /// Static, so constructing another VmApp refills the arrays shared by every instance.
    /// </summary>
    private static byte[] key1 = new byte[256];
    private static byte[] key2 = new byte[256];
    private static byte[] key3 = new byte[256];
    private static string company="";
    public string AssemblyName;
    public VmApp()
    {
        AssemblyName="";
        AssemblyName=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        String path0=System.Web.HttpRuntime.BinDirectory; 
        String path1=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".dll";
        // BinDirectory plus "<assembly name>.dll", the path of this assembly's file under the bin
        // folder, which is passed to first.
        String path = path0 + path1;
        System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
        r.GetBytes(key1);
        r.GetBytes(key2);
        r.GetBytes(key3);
        first(path, key1, key2, key3);
        // Copied into the static company field after first has run, so get_Msg returns whatever
        // first left in _company.
        company = this._company;
    }

    public bool Lp(string name)
    {
        // Any name that differs from AssemblyName returns false without calling Loop2.
        if (AssemblyName.CompareTo(name) != 0) return false;
        else return this.Loop2(key1, key2, key3);
    }

    public bool Lp0(string name)
    {
        if (AssemblyName.CompareTo(name) != 0) return false;
        else return this.Loop0(key1, key2, key3);
    }

    public string get_Msg() { return company; }
}

/// <summary>
/// Shared code for the expense pages. The item keys written in CreateInfo are the ones SetPage and
/// detail_expense/detail_all read back.
/// </summary>
public class expense_common1 : common0 {

    protected void OnExpenseCategoryListChange ( object sender, EventArgs e ) {
        set_list_to_textbox("ExpenseCategoryList","ExpenseCategory");
    }

    protected override string CreateInfo()
    {
        System.Xml.XmlDocument doc=new System.Xml.XmlDocument();
        string s="<root></root>";
        doc.Load(new StringReader(s));

        // The date is stored as a long date string in the current culture. Every reader parses it
        // back with DateTime.Parse, so D_T must stay parseable.
        AddItem(doc,"D_T",get_date("DA3","DA2","DA1").ToLongDateString());
        AddItem(doc,"E_C",get_textbox("ExpenseCategory"));
        AddItem(doc,"E_A",get_textbox("ExpenseAmount"));
        AddItem(doc,"P_U",get_textbox("Private"));
        AddItem(doc,"I_V",get_textbox("InvoiceLink"));
        AddItem(doc,"O_I",get_textbox("OtherInfo"));

        StringWriter sw=new StringWriter();
        doc.Save(sw);
        return  sw.ToString();

    }

    protected void SetPage(System.Xml.XmlDocument doc)
    {
        set_textbox("ExpenseCategory", GetItem(doc,"E_C"));
        set_textbox("ExpenseAmount", GetItem(doc,"E_A"));
        {
        set_textbox("Private", GetItem(doc,"P_U"));
        // An empty or missing P_U becomes "0", so the Private field always shows a value after
        // loading.
        if (GetItem(doc,"P_U")=="") set_textbox("Private", "0"); 
        }
        set_textbox("InvoiceLink", GetItem(doc,"I_V"));
        set_textbox("OtherInfo", GetItem(doc,"O_I"));
    }

    protected void OnAdd(Object s, System.EventArgs e) {
       // When MessageNum fails, the hidden "max" text is shown on the Msg label and nothing is
       // added.
       if (!MessageNum(20)) show_hidden_value_on_lable("max","Msg"); 
         else  on_add_with_pid(TXI_EXPS, CreateInfo());
	}

}

public class expense_main : expense_common1 {

    protected override void init_page()
    {
        DataRow row = this.row;
        if (row != null) {
          // A missing or mismatched view password leaves the page unfilled.
          if (!match_pw(Request.QueryString["PW"], row["PWView"])) return;
          main_title_directorytree= row;
          System.Xml.XmlDocument doc= get_xml_information( row);
          set_textbox("DT", GetItem(doc,"D_T"));
          SetPage(doc);
        }
        
    }

}

public class expense_add : expense_common1 {

    protected override void init_page()
    {

        init_title();
        // Builds the day/month/year dropdowns (the argument 15 is passed through to the helper)
        // and then selects today's date in them.
        set_date_dropdownlist("DA3","DA2","DA1",15);
        set_current_date("DA3","DA2","DA1");

        disable_button("Modify");
        // Add stays enabled only when may_post allows it. Modify is always off on the add page.
        if (!may_post()) disable_button("Add");
        set_info_to_list(TXI_ELST, "ExpenseCategoryList");
        set_textbox("ExpenseAmount", "0.00");
    }
}

public class expense_modify : expense_common1 {

    protected override void init_page()
    {
        init_title();
        set_date_dropdownlist("DA3","DA2","DA1",15);
        set_current_date("DA3","DA2","DA1");
        set_info_to_list(TXI_ELST, "ExpenseCategoryList");

        DataRow row = this.row;
        if (row != null) {
           // Editing needs PWEdit, unlike the view pages, which check PWView. infoid is set only
           // after the password matches.
           if (!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
           modify_title_directorytree= row;
           System.Xml.XmlDocument doc= get_xml_information( row);
           set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
           SetPage(doc);
           infoid = row;
        }
        
    }


}

/// <summary>
/// Income counterpart of expense_common1. It stores the category, amount and tax under I_C, I_A and
/// T_A, which detail_income and detail_all total.
/// </summary>
public class income_common1 : common0 {

    protected void OnIncomeCategoryListChange ( object sender, EventArgs e ) {
        set_list_to_textbox("IncomeCategoryList","IncomeCategory");
    }

    protected override string CreateInfo()
    {
        System.Xml.XmlDocument doc=new System.Xml.XmlDocument();
        string s="<root></root>";
        doc.Load(new StringReader(s));

        AddItem(doc,"D_T",get_date("DA3","DA2","DA1").ToLongDateString());
        AddItem(doc,"I_C",get_textbox("IncomeCategory"));
        AddItem(doc,"I_A",get_textbox("IncomeAmount"));
        AddItem(doc,"T_A",get_textbox("TaxAmount"));
        AddItem(doc,"I_V",get_textbox("InvoiceLink"));
        AddItem(doc,"O_I",get_textbox("OtherInfo"));

        StringWriter sw=new StringWriter();
        doc.Save(sw);
        return  sw.ToString();

    }

    protected void SetPage(System.Xml.XmlDocument doc)
    {
        set_textbox("IncomeCategory", GetItem(doc,"I_C"));
        set_textbox("IncomeAmount", GetItem(doc,"I_A"));
        set_textbox("TaxAmount", GetItem(doc,"T_A"));
        set_textbox("InvoiceLink", GetItem(doc,"I_V"));
        set_textbox("OtherInfo", GetItem(doc,"O_I"));
    }

    protected void OnAdd(Object s, System.EventArgs e) {
       if (!MessageNum(20)) show_hidden_value_on_lable("max","Msg"); 
         else  on_add_with_pid(TXI_INCM, CreateInfo());
	}

}

public class income_main : income_common1 {

    protected override void init_page()
    {
        DataRow row = this.row;
        if (row != null) {
          if (!match_pw(Request.QueryString["PW"], row["PWView"])) return;
          main_title_directorytree = row;
          System.Xml.XmlDocument doc= get_xml_information( row);
          set_textbox("DT", GetItem(doc,"D_T"));
          SetPage(doc);
        }
        
    }

}

public class income_add : income_common1 {

    protected override void init_page()
    {
        init_title();
        set_date_dropdownlist("DA3","DA2","DA1",15);
        set_current_date("DA3","DA2","DA1");
        disable_button("Modify");
        if (!may_post()) disable_button("Add");

        set_info_to_list(TXI_ILST, "IncomeCategoryList");
        set_textbox("IncomeAmount", "0.00");
        set_textbox("TaxAmount", "0.00");
    }
}

public class income_modify : income_common1 {

    protected override void init_page()
    {
        init_title();
        set_date_dropdownlist("DA3","DA2","DA1",15);
        set_current_date("DA3","DA2","DA1");

        set_info_to_list(TXI_ILST, "IncomeCategoryList");

        DataRow row = this.row;
        if (row != null) {
           if (!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
           modify_title_directorytree = row;
           System.Xml.XmlDocument doc= get_xml_information( row);
           set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
           SetPage(doc);
           infoid = row;
        }
        
    }


}

/// <summary>
/// Shared code for depreciation pages. It computes a yearly declining schedule from DT, Amount,
/// Years and Private and stores it with the entry. Its fields hold the last calculate result and
/// are only valid right after that call.
/// </summary>
public class depreciation_common1 : common0 {

    private int row_count=0;
    private int first_year;
    private double pu=0;

    double[] v1 = new double[50];
    double[] v2 = new double[50];
    double[] v3 = new double[50];

    /// <summary>
    /// Fills the per-year arrays v1 (value at start of year), v2 (deductible depreciation) and v3
    /// (value at end of year), and sets row_count to the number of rows filled. Fields are reset or
    /// overwritten on every call, so any caller may re-run it before reading them. Parse errors on
    /// DT, Amount, Years or Private throw to the caller.
    /// </summary>
    private void calculate()
    {
        row_count=0;
        DateTime dt = DateTime.Parse(get_textbox("DT"));
        double Amount=double.Parse( get_textbox("Amount"));
        double Years=double.Parse(get_textbox("Years"));
        pu=double.Parse( get_textbox("Private"));

        int year=dt.Year;
        if (dt.Month>6) year++;
        first_year=year;
        int DayJuly1 = (new DateTime(year,7,1)).DayOfYear;
        int Day=dt.DayOfYear;
        
        // Day becomes the count of days held in the first financial year. Example: Sep 15 2023 is
        // day 258; labelled 2024, DayJuly1 is 183, so Day = 365 - (258 - 183) = 290. A purchase on
        // Mar 1 2023 (day 60) stays in 2023, giving Day = 182 - 60 = 122.
        if (Day>=DayJuly1) Day=365-(Day-DayJuly1);
        else Day=182-Day;
        // Keeps the first-year fraction positive. For example, June 30 in a leap year is day 182,
        // which gives 182 - 182 = 0 and is raised to 1.
        if (Day<1) Day=1;

        double value=Amount;
        double depreciation=0;
        double value2=0;

        for (int i=0;i<50;i++)
        {
            if (i==0)
            {
               // The first year takes 1.5/Years of the value, scaled by days held over 365. For
               // example, Amount 10000, Years 5 and Day 290 give 10000 * 0.3 * 290 / 365 =
               // 2383.56, leaving 7616.44.
               depreciation=value*1.5/Years*Day/365;
               value2=value-depreciation;
            }
            else
            {
               // Later years apply the full 1.5/Years rate to the remaining value. Continuing the
               // example, 7616.44 * 0.3 = 2284.93, leaving 5331.51.
               depreciation=value*1.5/Years;
               value2=value-depreciation;
            }
            v1[i]=value;
            // Only the business share is deductible. With Private 0.2, 2383.56 becomes 1906.85,
            // while v1 and v3 keep the full values.
            v2[i]=depreciation*(1-pu);
            v3[i]=value2;
            value=value2;
            row_count++;
            // The row is counted before the test, so at least one row always exists. An Amount
            // under 1000 yields exactly one row, and at most 50 rows are produced.
            if (value<1000) return;
        }

    }

    private void decline_table()
    {

        // Any parse or calculation error is shown in DTable in place of the table rather than
        // failing the postback.
        try
        {
        this.calculate();
        string s="";

        for (int i=0;i<row_count;i++)
        {
           // One line per year: the label year, then start value, deductible depreciation and end
           // value, each right-aligned to 9 characters with two decimals, for example "2024,
           // 10000.00,    1906.85,    7616.44".
           s=s +String.Format ("{0},  {1,9:#.00},  {2,9:#.00},  {3,9:#.00}",
                                                 first_year+i,v1[i],v2[i],v3[i])+"\n";
        }

        set_textbox("DTable", s);

        }
        catch (Exception ex)
        {
            set_textbox("DTable", ex.Message);
        }
    }


    protected void OnCaculate ( object s, System.EventArgs e ) {

        decline_table();
    }

    protected override string CreateInfo()
    {
        // Not wrapped in a try, so bad DT, Amount, Years or Private input throws out of OnAdd
        // here.
        this.calculate();
        System.Xml.XmlDocument doc=new System.Xml.XmlDocument();
        string s="<root></root>";
        doc.Load(new StringReader(s));

        AddItem(doc,"B_F_P",get_hidden_value("lk_id1"));
        AddItem(doc,"I_T",get_textbox("ItemTitle"));
        AddItem(doc,"D_T",get_textbox("DT"));
        AddItem(doc,"A_M",get_textbox("Amount"));
        AddItem(doc,"P_U",get_textbox("Private"));
        AddItem(doc,"Y_S",get_textbox("Years"));
        // N_N and Y_Y let the report pages map a year to schedule index n = year - Y_Y, valid when
        // 0 <= n < N_N.
        AddItem(doc,"N_N",row_count.ToString());
        AddItem(doc,"Y_Y",first_year.ToString());
        for (int i=0;i<row_count;i++)
        {
            // Each year is stored as C_n (start value), D_n (deductible depreciation) and E_n (end
            // value) with two decimals. Only D_n is read by the report pages.
            AddItem(doc,"C_"+i.ToString(),v1[i].ToString("F2"));
            AddItem(doc,"D_"+i.ToString(),v2[i].ToString("F2"));
            AddItem(doc,"E_"+i.ToString(),v3[i].ToString("F2"));
        }
        AddItem(doc,"O_I",get_textbox("OtherInfo"));
        StringWriter sw=new StringWriter();
        doc.Save(sw);
        return  sw.ToString();

    }

    protected void SetPage(System.Xml.XmlDocument doc)
    {
        set_hidden_value("lk_id1", GetItem(doc, "B_F_P"));
        set_textbox("DT", GetItem(doc,"D_T"));
        set_textbox("ItemTitle", GetItem(doc,"I_T"));
        set_textbox("Amount", GetItem(doc,"A_M"));
        set_textbox("Years", GetItem(doc,"Y_S"));
        set_textbox("Private", GetItem(doc,"P_U"));
        set_textbox("OtherInfo", GetItem(doc,"O_I"));
        // The table is recomputed from the restored inputs rather than taken from the stored
        // C_/D_/E_ items.
        this.decline_table();
    }

    protected void OnAdd(Object s, System.EventArgs e) {
       if (!MessageNum(100)) show_hidden_value_on_lable("max","Msg"); 
         else  on_add_with_pid(TXI_DEPR, CreateInfo());
	}

    protected void OnGo1(Object s, System.EventArgs e) {
    DataRow row = null;
    // Looks up the linked entry by the ID in hidden field lk_id1 and copies its title, date, E_A
    // amount and private share into this form.
    row = get_row( TableName0() , get_hidden_value("lk_id1") );
   if (row!=null)
   {
       System.Xml.XmlDocument doc=get_xml_information(row);
       // The linked entry must carry a numeric E_A, or double.Parse throws here.
       double amount=double.Parse(GetItem(doc, "E_A"));
       set_textbox("ItemTitle",(string)row["Title"]);
       set_textbox("DT",GetItem(doc,"D_T"));
       set_textbox("Amount",amount.ToString("F2"));
       set_textbox("Private",GetItem(doc,"P_U"));

        // Rewrites lk_id1 with the row's own ID and enables Detail, which OnItemDetail needs.
        set_hidden_value("lk_id1",((int)row["ID"]).ToString());
        enable_button("Detail");
   }
   else
   {
       // An unknown ID clears the form and the link, so OnItemDetail will go to the noinfo page.
       set_textbox("ItemTitle","");
       set_textbox("DT","");
       set_textbox("Amount","");
       set_textbox("Private","");
       set_hidden_value("lk_id1","");
   }
    }


     protected void OnItemDetail( Object s, System.EventArgs e )
    {
        if (get_hidden_value("lk_id1")!="")
        {

         string tb=TableName0();
         open_information_with_tb_pid_id(tb, TXI_EXPS, get_hidden_value("lk_id1"));
        }
        else Response.Redirect("../../common/noinfo.htm");
    }

}

public class depreciation_main : depreciation_common1 {

    protected override void init_page()
    {
        DataRow row = this.row;
        if (row != null) {
          if (!match_pw(Request.QueryString["PW"], row["PWView"])) return;
          main_title_directorytree = row;
          System.Xml.XmlDocument doc= get_xml_information( row);
          SetPage(doc);
        }
        
    }

}

public class depreciation_add : depreciation_common1 {

    protected override void init_page()
    {
           init_title();

           // The financial-year start month, July, matching the June/July split used in calculate.
           int M=7;
           int year=get_current_financial_year(M);

        disable_button("Modify");
        if (!may_post()) disable_button("Add");
    
        // Detail stays off until OnGo1 links an entry and re-enables it.
        disable_button("Detail");
        set_textbox("Amount", "0.00");
    }
}

public class depreciation_modify : depreciation_common1 {

    protected override void init_page()
    {
        init_title();

        DataRow row = this.row;
        if (row != null) {
           if (!match_pw(Request.QueryString["PW"], row["PWEdit"])) return;
           modify_title_directorytree= row;
           System.Xml.XmlDocument doc= get_xml_information( row);
           SetPage(doc);
	       infoid = row;
        }
        
    }


}

/// <summary>
/// Base for the report pages, whose bind_data overrides receive the selected rows and the date
/// range dt1..dt2.
/// </summary>
public class detail_common1 : common0 {

    protected override void init_page()
    {
       init_page_0(SYS_INFO,"DDate");
    }
}


public class detail_income : detail_common1 {

    protected DataTable TableFrame() {

        DataTable dt = new DataTable();
        dt.Columns.Add("ID", typeof(int));
        dt.Columns.Add("DDate", typeof(DateTime));
        dt.Columns.Add("Title", typeof(string));
        dt.Columns.Add("Category", typeof(string));
        dt.Columns.Add("Other", typeof(string));
        dt.Columns.Add("Amount", typeof(double));
        dt.Columns.Add("Tax", typeof(double));

        return dt;
    }

    /// <summary>
    /// Keeps rows whose D_T falls within dt1..dt2, both ends included, and sums I_A and T_A into
    /// the labels. A D_T that does not parse throws, while an amount that does not parse adds 0 to
    /// the totals.
    /// </summary>
    protected override DataTable bind_data(System.Data.DataTable dt, DateTime dt1, DateTime dt2)
    {

        double amount=0;
        double tax=0;
        
        DataTable dt_new=TableFrame();
        for(int i=0; i<dt.Rows.Count; i++) {     
            System.Xml.XmlDocument doc=get_xml_information(dt.Rows[i]);
            DateTime dd =DateTime.Parse(GetItem(doc,"D_T"));
            if (dd>=dt1 && dd<=dt2)
            {
             DataRow row= dt_new.NewRow();
             row["ID"]=dt.Rows[i]["ID"];
             row["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
             row["Title"]=dt.Rows[i]["Title"];
             row["Category"]=GetItem(doc,"I_C");
             row["Other"]=GetItem(doc,"O_I");
             row["Amount"]=GetItem(doc,"I_A");
             row["Tax"]=GetItem(doc,"T_A");

             double v=0;
             try {
             v=double.Parse(GetItem(doc,"I_A"));
             }
             catch( Exception ) {}
             amount=amount+v;

             v=0;
             try {
             v=double.Parse(GetItem(doc,"T_A"));
             }
             catch( Exception ) {}
             tax=tax+v;
    
    
             dt_new.Rows.Add(row);
            }
        }
        set_label("StartDate",dt1.ToString("d"));
        set_label("EndDate",dt2.ToString("d"));
        set_label("TotalAmount", amount.ToString("F2"));
        set_label("TotalTax", tax.ToString("F2"));

        return dt_new;
    }

    protected override string GetWhere()
    {
        // When keyword_sql returns an empty string, only the PID filter applies.
        string s="where (PID="+TXI_INCM+")";

        string s1=keyword_sql(get_textbox("Keyword"));
        if (s1!="") return s+" AND"+s1;
        else  return s;
    }


}

public class detail_expense : detail_common1 {

    protected DataTable TableFrame() {

        DataTable dt = new DataTable();
        dt.Columns.Add("ID", typeof(int));
        dt.Columns.Add("DDate", typeof(DateTime));
        dt.Columns.Add("Title", typeof(string));
        dt.Columns.Add("Category", typeof(string));
        dt.Columns.Add("Other", typeof(string));
        dt.Columns.Add("Amount", typeof(double));
        dt.Columns.Add("Depreciation", typeof(double));
        dt.Columns.Add("PrivateUse", typeof(double));

        return dt;
    }

    /// <summary>
    /// Same date filter as detail_income, but it totals only E_A.
    /// </summary>
    protected override DataTable bind_data(System.Data.DataTable dt, DateTime dt1, DateTime dt2)
    {

        double amount=0;
        
        DataTable dt_new=TableFrame();
        for(int i=0; i<dt.Rows.Count; i++) {     
            System.Xml.XmlDocument doc=get_xml_information(dt.Rows[i]);
            DateTime dd =DateTime.Parse(GetItem(doc,"D_T"));
            if (dd>=dt1 && dd<=dt2)
            {
             DataRow row= dt_new.NewRow();
             row["ID"]=dt.Rows[i]["ID"];
             row["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
             row["Title"]=dt.Rows[i]["Title"];
             row["Category"]=GetItem(doc,"E_C");
             row["Other"]=GetItem(doc,"O_I");
             row["Amount"]=double.Parse(GetItem(doc,"E_A"));
             double v=0;
             try {
             v=double.Parse(GetItem(doc,"E_A"));
             }
             catch( Exception ) {}
             amount=amount+v;
             dt_new.Rows.Add(row);
            }
        }
        set_label("StartDate",dt1.ToString("d"));
        set_label("EndDate",dt2.ToString("d"));
        set_label("TotalAmount", amount.ToString("F2"));
     
        return dt_new;
    }

    protected override string GetWhere()
    {
        string s="where (PID="+TXI_EXPS+")";

        string s1=keyword_sql(get_textbox("Keyword"));
        if (s1!="") return s+" AND"+s1;
        else  return s;
    }

}

public class detail_all : detail_common1 {

    private DataTable TableFrame() {

        DataTable dt = new DataTable();
        dt.Columns.Add("ID", typeof(int));
        dt.Columns.Add("DDate", typeof(DateTime));
        dt.Columns.Add("Title", typeof(string));
        dt.Columns.Add("Category", typeof(string));
        dt.Columns.Add("Other", typeof(string));
        dt.Columns.Add("Income", typeof(string));
        dt.Columns.Add("Expenses", typeof(string));
        dt.Columns.Add("Tax", typeof(string));

        return dt;
    }


    /// <summary>
    /// Merges income and expense entries into one table, with amounts kept as strings so empty
    /// fields stay empty.
    /// </summary>
    protected override DataTable bind_data(System.Data.DataTable dt, DateTime dt1, DateTime dt2)
    {

        double amount_income=0;
        double amount_expense=0;
        double v;
        double tax = 0;
        DataTable dt_new=TableFrame();

        for(int i=0; i<dt.Rows.Count; i++) {     
           System.Xml.XmlDocument doc=get_xml_information(dt.Rows[i]);
            DateTime dd =DateTime.Parse(GetItem(doc,"D_T"));
            if (dd>=dt1 && dd<=dt2)
            {
             DataRow row= dt_new.NewRow();
             row["ID"]=dt.Rows[i]["ID"];
             row["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
             row["Title"]=dt.Rows[i]["Title"];
             string c=GetItem(doc,"I_C");
             // The category comes from I_C for income entries and falls back to E_C otherwise.
             if (c=="") c=GetItem(doc,"E_C");
             row["Category"]=c;
             row["Income"]=GetItem(doc,"I_A");
             row["Expenses"]=GetItem(doc,"E_A");
             row["Tax"]=GetItem(doc,"T_A");
             row["Other"]=GetItem(doc,"O_I");

             v=0;
             try {
             v=double.Parse(GetItem(doc,"I_A"));
             }
             catch( Exception ) {}
             amount_income=amount_income+v;

             v=0;
             try {
             v=double.Parse(GetItem(doc,"E_A"));
             }
             catch( Exception ) {}
             amount_expense=amount_expense+v;

             v=0;
             try {
             v=double.Parse(GetItem(doc,"T_A"));
             }
             catch( Exception ) {}
             tax=tax+v;
    
             dt_new.Rows.Add(row);
            }
        }
        set_label_value("StartDate",dt1.ToString("d"));
        set_label_value("EndDate",dt2.ToString("d"));
        set_label_value("TotalR", amount_income.ToString("F2"));
        set_label_value("TotalP", amount_expense.ToString("F2"));
        // The balance is income minus expenses. For example, 50000.00 - 12000.00 shows 38000.00.
        set_label_value("TotalB", (amount_income-amount_expense).ToString("F2"));
              
        set_label_value("TaxP", tax.ToString("F2"));
          
        return dt_new;
    }

    protected override string GetWhere()
    {
        // Selects rows with either of these two PIDs, and keyword_sql can narrow them further.
        string s="where (PID=101100 OR PID=101101)";
        string s1=keyword_sql(get_textbox("Keyword"));
        if (s1!="") return s+" AND"+s1;
        else  return s;
    }

}

public class detail_depreciation : detail_common1 {

    /// <summary>
    /// Replaces the base init_page and sets the two date ranges to the first and last D_T among the
    /// depreciation entries, then binds.
    /// </summary>
    protected override void init_page()
    {
        // initial page
        set_hidden_value("sort","DDate");
        set_label("BusinessName",get_information(SYS_INFO, "B_N"));
      
        DateTime dt7=get_first_date(GetWhere(), "D_T") ;
        DateTime dt8=get_last_date(GetWhere(), "D_T") ;

        set_date_dropdownlist("DA3","DA2","DA1",30); 
        set_date("DA3","DA2","DA1", dt7);

        set_date_dropdownlist("DB3","DB2","DB1",30); 
        set_date("DB3","DB2","DB1", dt8);  

        set_hidden_value("dt1",dt7.ToString()) ; 
        set_hidden_value("dt2",dt8.ToString()) ;  
        BindData();
    }

    private DataTable TableFrame() {

        DataTable dt = new DataTable();
        dt.Columns.Add("ID", typeof(int));
        dt.Columns.Add("DDate", typeof(string));
        dt.Columns.Add("Title", typeof(string));
        dt.Columns.Add("PDate", typeof(DateTime));
        dt.Columns.Add("Other", typeof(string));
        dt.Columns.Add("Value", typeof(double));
        dt.Columns.Add("Depreciation", typeof(double));

        return dt;
    }

    protected override DataTable bind_data(System.Data.DataTable dt, DateTime dt1, DateTime dt2)
    {

        double amount=0;
        
        DataTable dt_new=TableFrame();
        for(int i=0; i<dt.Rows.Count; i++) {     
            System.Xml.XmlDocument doc=get_xml_information(dt.Rows[i]);
            DateTime dd =DateTime.Parse(GetItem(doc,"D_T"));
            if (dd>=dt1 && dd<=dt2)
            {
             DataRow row= dt_new.NewRow();
             row["ID"]=dt.Rows[i]["ID"];
             // DDate shows only the purchase year, while PDate keeps the full date.
             row["DDate"]=DateTime.Parse(GetItem(doc,"D_T")).Year.ToString();
             row["Title"]=dt.Rows[i]["Title"];
             row["PDate"]=DateTime.Parse(GetItem(doc,"D_T"));
             row["Other"]=GetItem(doc,"O_I");
             row["Value"]=GetItem(doc,"A_M");
             // The deduction is the schedule's D_n of the financial year the period ends in.
             int n=dt2.Year-int.Parse(GetItem(doc,"Y_Y"));
             // For example, Y_Y 2024 with a period ending in 2026 gives n = 2 and uses D_2. If N_N
             // is 2, the index is out of range and the deduction is "0".
             string d=(n>=0 && n<int.Parse(GetItem(doc,"N_N"))) ? GetItem(doc,"D_"+n) : "0";
             row["Depreciation"]=d;

             double v=0;
             try {
             v=double.Parse(d);
             }
             catch( Exception ) {}
             amount=amount+v;
    
             dt_new.Rows.Add(row);
            }
        }
        set_label_value("StartDate",dt1.Year.ToString());
        set_label_value("EndDate",dt2.Year.ToString());
        set_label_value("TotalAmount", amount.ToString("F2"));
     
        return dt_new;
    }

    protected override string GetWhere()
    {
        string s="where (PID="+TXI_DEPR+")";

        string s1=keyword_sql(get_textbox("Keyword"));
        if (s1!="") return s+" AND"+s1;
        else  return s;
    }

}

public class detail_taxable_income : detail_common1 {

    protected override void init_page()
    {
        // initial page
        set_hidden_value("sort","DDate");
        set_label("BusinessName",get_information(SYS_INFO, "B_N"));
      
        DateTime dt7=get_first_date(GetWhere(), "D_T") ;
        DateTime dt8=get_last_date(GetWhere(), "D_T") ;

        // F_M is the month a financial year starts, read from the TXI_OPTS record, and it must
        // parse as an integer.
        int settle=int.Parse(get_information(TXI_OPTS, "F_M"));
        // An entry before the settle month belongs to the previous financial year, so both dates
        // move back a year to match the row labels.
        if (dt7.Month<settle) dt7=dt7.AddYears(-1);
        if (dt8.Month<settle) dt8=dt8.AddYears(-1);

        set_date_dropdownlist("DA3","DA2","DA1",30); 
        set_date("DA3","DA2","DA1", dt7);

        set_date_dropdownlist("DB3","DB2","DB1",30); 
        set_date("DB3","DB2","DB1", dt8);  

        set_hidden_value("dt1",dt7.ToString()) ; 
        set_hidden_value("dt2",dt8.ToString()) ;  

        BindData();

    }

    private DataTable TableFrame() {

        DataTable dt = new DataTable();
        dt.Columns.Add("DDate", typeof(string));
        dt.Columns.Add("Receipt", typeof(double));
        dt.Columns.Add("Payment", typeof(double));
        dt.Columns.Add("Depreciation", typeof(double));
        dt.Columns.Add("TaxableIncome", typeof(double));

        return dt;
    }

    /// <summary>
    /// Builds one row per year from dt1.Year to dt2.Year holding receipts, payments, depreciation
    /// and the remainder as taxable income.
    /// </summary>
    protected override DataTable bind_data(System.Data.DataTable dt, DateTime dt1, DateTime dt2)
    {
        int settle=int.Parse(get_information(TXI_OPTS, "F_M"));

        DateTime dtA=new DateTime(dt1.Year ,1 ,1);
        DateTime dtB=new DateTime(dt2.Year , 12, 31);

        // With settle 7 the window runs from July 1 of dt1's year to June 30 of the year after
        // dt2's, so each row covers July to June.
        if(settle==7) dtA=new DateTime(dt1.Year ,7 ,1);
        if(settle==7) dtB=new DateTime(dt2.Year+1 , 6, 30);

        DataTable dt_new=TableFrame();

        int years=dt2.Year-dt1.Year+1;
        // An end year before the start year gives an empty table.
        if (years<1) return dt_new;
        double[] v1 = new double[years];
        double[] v2 = new double[years];
        double[] v3 = new double[years];

        for(int i=0; i<dt.Rows.Count; i++) {     
            System.Xml.XmlDocument doc=get_xml_information(dt.Rows[i]);
            DateTime dd =DateTime.Parse(GetItem(doc,"D_T"));
            if (dd>=dtA && dd<=dtB)
            {
             
             int ii=dd.Year-dt1.Year ;
             // Entries before the settle month belong to the previous year's row. With settle 7
             // and dt1 2023, March 2024 gives ii = 1 - 1 = 0, the "2023" row.
             if (dd.Month<settle) ii--;

             string value1=GetItem(doc,"I_A");
             string value2=GetItem(doc,"E_A");
             string value3=GetItem(doc,"N_N");

             // Income entries carry I_A, expense entries E_A and depreciation entries their
             // schedule, so each entry normally adds to one array only. Empty fields are skipped,
             // but non-numeric text throws. Each row takes the schedule's D_n of the financial
             // year it covers (with settle 7 the row from 1 July Y is the year ending June Y+1).
             if (value1!="") v1[ii]=v1[ii]+Double.Parse(value1);
             if (value2!="") v2[ii]=v2[ii]+Double.Parse(value2);
             if (value3!="") for (int k=0;k<years;k++)
             {
                 // For example, settle 7, dt1 2023 and Y_Y 2024 give n = 2023 + 0 + 1 - 2024 = 0
                 // for row 0. Depreciation is spread over every row in range, not just the
                 // purchase row.
                 int n=dt1.Year+k+(settle==7 ? 1 : 0)-int.Parse(GetItem(doc,"Y_Y"));
                 if (n>=0 && n<int.Parse(value3)) v3[k]=v3[k]+Double.Parse(GetItem(doc,"D_"+n));
             }

             if (value3!="") 
             {
                 string value4=GetItem(doc,"A_M"); // buying cost;
                   if (value4!="")
                   {
                       DateTime dt4=DateTime.Parse(GetItem(doc,"D_T"));
                       int ii2=dt4.Year-dt1.Year ;
                       if (dt4.Month<settle) ii2--;
                       // Reduces the Payment of the purchase year by A_M, so the item's cost
                       // reaches taxable income only through the Depreciation column.
                       if (ii2==ii) v2[ii]=v2[ii]-Double.Parse(value4);
                   }
             }

            }
        }

        for (int i=0;i<years;i++)
        {
            DataRow row= dt_new.NewRow();
            row["DDate"]=(dt1.Year+i).ToString();
            row["Receipt"]=v1[i];
            row["Payment"]=v2[i];
            row["Depreciation"]=v3[i];
            // Taxable income is receipts minus payments minus depreciation. For example, 50000 -
            // 12000 - 1906.85 = 36093.15.
            row["TaxableIncome"]=v1[i]-v2[i]-v3[i];
            dt_new.Rows.Add(row);
        }

        set_label_value("StartDate", dt1.Year.ToString());
        set_label_value("EndDate", dt2.Year.ToString());
        return dt_new;
    }

    protected override string GetWhere()
    {
        string s="where (PID="+TXI_INCM+" OR "+"PID="+TXI_EXPS+" OR "+"PID="+TXI_DEPR+")";
        // keyword_sql gets an empty string rather than the Keyword textbox, so this view ignores
        // the keyword.
        string s1=keyword_sql("");
        if (s1!="") return s+" AND"+s1;
        else  return s;
   }

}

}
