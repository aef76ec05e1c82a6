/*
 * Exercises the bookkeeping pages (receipts, payments, PAYG withholding, depreciation, detail
 * lists, period reports, settings and file imports) through one signed-in Site per test. Books
 * creates the department and stores its name in the dep field. Db uses that field to read one
 * column of a record by title straight from the table, so Books must run first. Add fills an add
 * page, splits an ISO date into the DA3/DA2/DA1 year, month and day fields, and requires Saved.
 * Setting posts a page under sys/ and requires Modified. The figures asserted are the pages' own
 * results over the records each test enters.
 */
using System.Collections.Generic;
using Xunit;

// 008_DaldaTra: receipts, payments, PAYG withholding, depreciation, lists, reports, the low-value
// pool and imports, each in a department of its own (the trial caps count the department's rows).
public class DaldaTraTests
{
    /// <summary>
    /// Absolute, so a helper can load any page whatever the session last visited.
    /// </summary>
    static readonly string A = Site.Root + "applications/DaldaTra/";
    /// <summary>
    /// Set by Books. xUnit creates a new class instance for each test, so each test sees its own
    /// department name.
    /// </summary>
    string dep;

    Site Books()
    {
        dep = Site.Unique("Dt");
        return Site.InDepartment("Books", dep);
    }

    string Db(string what, string title)
    {
        // Concatenating with "" turns a missing row's null into an empty string, which
        // ImportFilesAsRecords asserts on.
        return "" + Site.Scalar("select " + what + " from [Books " + dep + "] where Title='" + title + "'");
    }

    static void Add(Site s, string page, string title, string date, params string[] kv)
    {
        s.Get(A + page);
        var v = Site.Form(kv);
        // Title is set after Form, so it overrides any Title passed in kv.
        v["Title"] = title;
        string[] d = date.Split('-');
        // "2024-01-05" posts DA3 2024, DA2 1 and DA1 5. Leading zeros are trimmed from month and
        // day.
        v["DA3"] = d[0]; v["DA2"] = d[1].TrimStart('0'); v["DA1"] = d[2].TrimStart('0');
        s.Post(v, "Add");
        Assert.Contains("Saved.", s.Text);
    }

    static void Setting(Site s, string page, string button, params string[] kv)
    {
        // Settings pages live under sys/. The button differs between pages (Modify or Submit).
        s.Get(A + "sys/" + page + ".aspx");
        s.Post(Site.Form(kv), button);
        Assert.Contains("Modified.", s.Text);
    }

    [Fact]
    public void Receipts()
    {
        Site s = Books();
        // Two tax rates, one per line.
        Setting(s, "tax_rate", "Modify", "Information", "10%\n0%");
        s.Get(A + "receipts/main.add.aspx");
        // B10 derives the tax included at 10%: 110 − 110/1.1 = 10.00.
        s.Post(Site.Form("ReceiptAmount", "110"), "B10");
        Assert.Equal("10.00", s.Fields()["TaxAmount"]);
        // A post without a button still recalculates. With the rate list at 10%, 220 gives 20.00.
        s.Post(Site.Form("ReceiptAmount", "220", "TaxRateList", "10%"));
        Assert.Equal("20.00", s.Fields()["TaxAmount"]);
        s.Post(Site.Form("Title", "Sale 1", "ReceiptCategory", "Sales"), "Add");
        // Posting the same form again hits the duplicate-title check.
        s.Post(null, "Add");
        Assert.Contains("The title exists already.", s.Text);
        // Adj=1 stores an adjustment under PID 100103 rather than as an ordinary receipt.
        Add(s, "receipts/main.add.aspx?Adj=1", "Adj 1", "2024-01-05", "ReceiptAmount", "55");
        Assert.Equal("100103", Db("PID", "Adj 1"));

        s.Get(A + "receipts/main.modify.aspx?ID=" + Db("ID", "Sale 1"));
        s.Post(Site.Form("ReceiptAmount", "330"), "Modify");
        Assert.Contains("&lt;R_A&gt;330&lt;/R_A&gt;", Db("Information", "Sale 1"));
        s.Get(A + "receipts/main.aspx?ID=" + Db("ID", "Sale 1"));
        Assert.Equal("Sales", s.Fields()["ReceiptCategory"]);
        // Invoice with no invoice link lands on nolink.htm.
        s.Post(null, "Invoice");
        Assert.EndsWith("receipts/nolink.htm", s.Url.AbsolutePath);
    }

    [Fact]
    public void Payments()
    {
        Site s = Books();
        Setting(s, "tax_rate", "Modify", "Information", "10%");
        s.Get(A + "payments/main.add.aspx?Adj=1");
        Assert.Contains("Purchase Adjustment", s.Text);
        s.Get(A + "payments/main.add.aspx");
        s.Post(Site.Form("PaymentAmount", "220"), "B10");
        Assert.Equal("20.00", s.Fields()["TaxAmount"]);
        s.Post(Site.Form("PaymentAmount", "660", "TaxRateList", "10%"));
        Assert.Equal("60.00", s.Fields()["TaxAmount"]);
        // Capital "on" is stored as C_P 1 next to the 60.00 GST and the 25 private share. Newlines
        // and spaces are stripped because the stored XML is indented.
        s.Post(Site.Form("Title", "Laptop", "Capital", "on", "Private", "25"), "Add");
        string info = Db("Information", "Laptop");
        Assert.Contains("&lt;C_P&gt;1&lt;/C_P&gt;&lt;G_A&gt;60.00&lt;/G_A&gt;&lt;P_U&gt;25&lt;/P_U&gt;", info.Replace("\n", "").Replace(" ", ""));
        // A payment adjustment lands under PID 100104.
        Add(s, "payments/main.add.aspx?Adj=1", "Return", "2024-01-05", "PaymentAmount", "110");
        Assert.Equal("100104", Db("PID", "Return"));
        s.Get(A + "payments/main.modify.aspx?ID=" + Db("ID", "Laptop"));
        s.Post(Site.Form("Private", "10"), "Modify");
        Assert.Contains("&lt;P_U&gt;10&lt;/P_U&gt;", Db("Information", "Laptop"));
    }

    [Fact]
    public void PaygWithholding()
    {
        Site s = Books();
        s.Get(A + "paygw/main.add.aspx");
        // B9 on 1000 fills Super with 90.00, i.e. 9%.
        s.Post(Site.Form("PaymentAmount", "1000"), "B9");
        Assert.Equal("90.00", s.Fields()["Super"]);
        s.Post(Site.Form("Title", "Wages", "Payee", "Ann", "TaxAmountW2", "150"), "Add");
        Assert.Contains("Saved.", s.Text);
        s.Get(A + "paygw/main.modify.aspx?ID=" + Db("ID", "Wages"));
        // Only W3 is changed. Super must still read 90.00 after the save.
        s.Post(Site.Form("TaxAmountW3", "7"), "Modify");
        s.Get(A + "paygw/main.aspx?ID=" + Db("ID", "Wages"));
        Assert.Equal("7", s.Fields()["TaxAmountW3"]);
        Assert.Equal("90.00", s.Fields()["Super"]);
    }

    [Fact]
    public void DepreciationOfACapitalPurchase()
    {
        Site s = Books();
        Add(s, "payments/main.add.aspx", "Laptop", "2023-10-10", "PaymentAmount", "660", "TaxAmount", "60", "Capital", "on");
        Add(s, "payments/main.add.aspx", "Mouse", "2023-10-10", "PaymentAmount", "330", "TaxAmount", "30", "Capital", "on");
        s.Get(A + "depreciation/capital_purchase_lookup.aspx");
        Assert.Contains("Laptop Pick", s.Text);
        // Both purchases are capital, but only Laptop is offered for picking.
        Assert.DoesNotContain("Mouse", s.Text);
        s.Get(A + "depreciation/main.add.aspx");
        // Picking the Laptop fills Amount with its amount net of GST: 660 − 60 = 600.00.
        s.Post(Site.Form("lk_id1", Db("ID", "Laptop")), "Go1");
        Assert.Equal("600.00", s.Fields()["Amount"]);
        // Each table row gives year, opening amount, depreciation and the remainder: 10000.00 −
        // 2235.62 = 7764.38. Rows run from 2005 to 2011.
        s.Post(Site.Form("DT", "1 October 2004", "Amount", "10000", "Years", "5", "Private", "0"), "Caculate");
        string[] rows = s.Fields()["DTable"].Trim().Split('\n');
        Assert.Equal("2005,   10000.00,    2235.62,    7764.38", rows[0]);
        Assert.StartsWith("2011,", rows[rows.Length - 1]);
        // Only the date changes, and the first year becomes 2024 with 3008.22 written off.
        s.Post(Site.Form("DT", "1 July 2023"), "Caculate");
        Assert.Equal("2024,   10000.00,    3008.22,    6991.78", s.Fields()["DTable"].Trim().Split('\n')[0]);
        s.Post(Site.Form("Title", "Dep 1"), "Add");
        Assert.Contains("&lt;N_N&gt;7&lt;/N_N&gt;", Db("Information", "Dep 1"));
        // Detail opens the linked payment. %20 is undone because the table name in TB holds a
        // space.
        s.Post(null, "Detail");
        Assert.Contains("payments/main.aspx?TB=", s.Url.PathAndQuery.Replace("%20", " "));
        Assert.Equal("Laptop", s.Fields()["Title"]);
    }

    [Fact]
    public void DatedLists()
    {
        Site s = Books();
        Add(s, "receipts/main.add.aspx", "Sale", "2023-10-10", "ReceiptCategory", "Sales", "ReceiptAmount", "1100", "TaxAmount", "100", "TaxCategory", "GST in Receipt");
        Add(s, "payments/main.add.aspx", "Laptop", "2023-10-10", "PaymentAmount", "660", "TaxAmount", "60", "Capital", "on", "Private", "25");
        Add(s, "paygw/main.add.aspx", "Wages", "2023-10-10", "PaymentAmount", "1000", "TaxAmountW2", "150", "TaxAmountW3", "10.5");
        s.Get(A + "detail/paygw.aspx");
        // 160.50 is W2 plus W3: 150 + 10.5.
        Assert.Contains("TotalAmount 1000.00 TotalTax 160.50", s.Text);
        s.Get(A + "detail/gst.aspx");
        Assert.Contains("TotalR 1100.00 TotalP 0.00 TotalB 1100.00 TaxR 100.00", s.Text);
        s.Get(A + "detail/receipt.aspx");
        // Business sales exclude GST: 1100 − 100.
        Assert.Contains("TotalBusinessSales 1000.00", s.Text);
        s.Get(A + "detail/payment.aspx");
        // LowCost is the Laptop's 600 less its 25% private share, i.e. 450.00. Decline 84.38 is
        // 450 × 18.75%, rounded.
        Assert.Contains("LowCost 450.00 Decline 84.38", s.Text);
        s.Get(A + "detail/all.aspx");
        Assert.Contains("Sale Sales", s.Text);
        Assert.Contains("TotalB 605.00", s.Text);
        Assert.Contains("TaxB 55.00 LastB 550.00", s.Text);
        s.Post(Site.Form("Keyword", "Laptop"), "Go");
        Assert.DoesNotContain("Sale Sales", s.Text);
        s.Click(Db("ID", "Laptop"), "View");
        Assert.EndsWith("payments/main.aspx", s.Url.AbsolutePath);
    }

    [Fact]
    public void Reports()
    {
        Site s = Books();
        Add(s, "receipts/main.add.aspx", "Sale", "2024-06-30", "ReceiptAmount", "1100.00", "TaxAmount", "100");
        Add(s, "receipts/main.add.aspx", "Free", "2024-06-03", "ReceiptAmount", "550.50", "TaxCategory", "GST Free");
        Add(s, "receipts/main.add.aspx", "Later", "2024-07-01", "ReceiptAmount", "99");
        Add(s, "payments/main.add.aspx", "Laptop", "2023-10-10", "PaymentAmount", "660", "TaxAmount", "60", "Capital", "on", "Private", "25");
        Add(s, "paygw/main.add.aspx", "Wages", "2024-06-14", "PaymentAmount", "1000.90", "TaxAmountW2", "150.60", "TaxAmountW3", "10.50");
        s.Get(A + "detail/report_gst.aspx");
        // The period posted is 15 to 16 June, yet the totals include Sale of 30 June and Free of 3
        // June and leave out Later of 1 July. Cents are dropped, so 1100 + 550.50 shows as 1650.
        s.Post(Site.Form("DA3", "2024", "DA2", "6", "DA1", "15", "DB3", "2024", "DB2", "6", "DB1", "16"), "Period");
        var g = s.Fields();
        Assert.Equal("1650 550 1100 100", g["G1"] + " " + g["G3"] + " " + g["G6"] + " " + g["G9"]);
        s.Get(A + "detail/report_paygw.aspx");
        s.Post(Site.Form("DA3", "2024", "DA2", "6", "DA1", "15", "DB3", "2024", "DB2", "6", "DB1", "15"), "Period");
        g = s.Fields();
        // W5 is 161 although W2 and W3 show 150 and 10: it comes from 150.60 + 10.50 = 161.10
        // before dropping cents.
        Assert.Equal("1000 150 10 161", g["W1"] + " " + g["W2"] + " " + g["W3"] + " " + g["W5"]);
        s.Get(A + "detail/report_financial_year.aspx");
        s.Post(Site.Form("DA3", "2024"));
        g = s.Fields();
        // G1 holds Sale and Free, 1650.50, but not Later. V1 is G1 less the 100 GST. The 450.00
        // values are the Laptop net of GST and its private share.
        Assert.Equal("1650.50 1550.50 450.00 450.00 450.00 84.38", g["G1"] + " " + g["V1"] + " " + g["V2"] + " " + g["V3"] + " " + g["V5"] + " " + g["V6"]);

        s.Get(A + "depreciation/main.add.aspx");
        s.Post(Site.Form("Title", "Dep", "DT", "1 October 2020", "Amount", "10000", "Years", "5", "Private", "0"), "Add");
        s.Get(A + "detail/depreciation.aspx");
        s.Post(Site.Form("DA3", "2021"));
        // The same inputs as the 2004 calculation give the same first-year figures for 2021.
        Assert.Contains("Dep 10000.00 2235.62 7764.38", s.Text);
        Assert.Contains("TotalAmount 2235.62", s.Text);
    }

    [Fact]
    public void TaxableIncomeByFinancialYear()
    {
        Site s = Books();
        Add(s, "receipts/main.add.aspx", "Sale", "2023-10-10", "ReceiptAmount", "1100", "TaxAmount", "100");
        Add(s, "receipts/main.add.aspx", "Sale 2", "2024-03-05", "ReceiptAmount", "110", "TaxAmount", "10");
        Add(s, "payments/main.add.aspx", "Laptop", "2023-10-10", "PaymentAmount", "660", "TaxAmount", "60", "Capital", "on");
        s.Get(A + "depreciation/main.add.aspx");
        s.Post(Site.Form("lk_id1", Db("ID", "Laptop")), "Go1");
        s.Post(Site.Form("Title", "Dep", "Years", "4"), "Add");
        Setting(s, "options", "Submit", "first_month", "7");
        s.Get(A + "detail/taxable_income.aspx");
        // With the year starting in July, the 2023 row holds both sales net of GST (1000 + 100)
        // less 163.36 depreciation, giving 936.64.
        Assert.Contains("2023 1100.00 0.00 163.36 936.64 TotalRecords", s.Text);
        Setting(s, "options", "Submit", "first_month", "1");
        s.Get(A + "detail/taxable_income.aspx");
        // With calendar years, Sale 2 and the depreciation move to 2024: 100 − 163.36 = −63.36.
        Assert.Contains("2023 1000.00 0.00 0.00 1000.00 2024 100.00 0.00 163.36 -63.36", s.Text);
    }

    [Fact]
    public void RecordsWithoutGst()
    {
        Site s = Books();
        // An empty TaxAmount must still save and count the full 500 as income.
        Add(s, "receipts/main.add.aspx", "Cash sale", "2023-10-10", "ReceiptAmount", "500", "TaxAmount", "");
        Add(s, "payments/main.add.aspx", "Desk", "2023-10-10", "PaymentAmount", "400", "TaxAmount", "", "Capital", "on");
        s.Get(A + "depreciation/capital_purchase_lookup.aspx");
        Assert.Contains("Desk Pick", s.Text);
        Setting(s, "options", "Submit", "first_month", "7");
        s.Get(A + "detail/taxable_income.aspx");
        Assert.Contains("2023 500.00", s.Text);
    }

    [Fact]
    public void LowValuePoolSettings()
    {
        Site s = Books();
        Setting(s, "low_value_pool", "Modify", "FirstYear", "2024", "Amount", "1000");
        s.Get(A + "sys/low_value_pool.aspx");
        Assert.Equal("2024", s.Fields()["FirstYear"]);
        // The pool's amount is stored as A_M under PID 100158, and the options' first month as F_M
        // under PID 100156.
        Assert.Contains("&lt;A_M&gt;1000&lt;/A_M&gt;", "" + Site.Scalar("select Information from [Books " + dep + "] where PID=100158"));
        Setting(s, "options", "Submit", "first_month", "7");
        Assert.Contains("&lt;F_M&gt;7&lt;/F_M&gt;", "" + Site.Scalar("select Information from [Books " + dep + "] where PID=100156"));
    }

    [Fact]
    public void LowValuePoolReport()
    {
        Site s = Books();
        s.Get(A + "detail/low_value_pool.aspx");
        // With no pool settings and no purchases, the report shows no zero amounts at all.
        Assert.DoesNotContain("0.00", s.Text);
        Setting(s, "low_value_pool", "Modify", "FirstYear", "2024", "Amount", "1000");
        Add(s, "payments/main.add.aspx", "Chair", "2023-10-10", "PaymentAmount", "660.00", "TaxAmount", "60.00", "Capital", "on");
        s.Get(A + "detail/low_value_pool.aspx");
        // 1112.50 is 1000 less 37.5% plus 600 less 18.75%, i.e. 625 + 487.50. 695.31 is 1112.50
        // less 37.5%.
        Assert.Contains("Close 2024 1000.00 600.00 1112.50 2025 1112.50 0.00 695.31", s.Text);
    }

    [Fact]
    public void ImportFilesAsRecords()
    {
        Site s = Books();
        s.Get(A + "sys/import_r.aspx");
        s.Post(Site.Form("Dir", "applications/DaldaTra/invoices", "Pattern", "*.htm"), "GetFiles");
        // GetFiles lists the folder's matching names, one per line.
        Assert.Equal("inv-0001.htm\ninv-0002.htm", s.Fields()["Files"].Trim());
        // Each imported file becomes a receipt titled by its name without extension, with its path
        // in I_V.
        s.Post(Site.Form("Files", "inv-0001.htm\r\ninv-0002.htm\r\n"), "Import");
        Assert.Contains("&lt;I_V&gt;applications/DaldaTra/invoices/inv-0001.htm&lt;/I_V&gt;", Db("Information", "inv-0001"));
        // No Import skips a file whose title already exists, so no "(2)" record appears.
        s.Post(Site.Form("Files", "inv-0001.htm\r\n", "ImportOption", "No Import"), "Import");
        Assert.Equal("", Db("ID", "inv-0001 (2)"));
        // This option stores a second copy titled "inv-0001 (2)" under PID 100100.
        s.Post(Site.Form("Files", "inv-0001.htm\r\n", "ImportOption", "New Virsion"), "Import");
        Assert.Equal("100100", Db("PID", "inv-0001 (2)"));
        s.Get(A + "receipts/main.aspx?ID=" + Db("ID", "inv-0002"));
        s.Post(null, "Invoice");
        // Invoice on an imported record shows the file's own content.
        Assert.Contains("Invoice 0002", s.Text);

        s.Get(A + "sys/import_p.aspx");
        s.Post(Site.Form("Indexfile", "applications/DaldaTra/invoices/index.txt"), "GetFiles2");
        // The index file names two files.
        Assert.Contains("<span id=\"Num\">2</span>", s.Body);
        s.Post(Site.Form("Files", "inv-0003.htm\r\n"), "Import");
        // Imports from this page land under PID 100101.
        Assert.Equal("100101", Db("PID", "inv-0003"));
    }
}
