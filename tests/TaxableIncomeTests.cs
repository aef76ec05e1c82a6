/*
 * Runs the taxable income pages of the site, each test in a fresh department created by Book,
 * which also hands back the table name. Record and Id write and find rows directly, so lists,
 * depreciation and reports are checked against known data. Entry pages are checked by their
 * messages and by reading back fields or stored Information. Income rows use PID 101100, expenses
 * 101101, depreciation records 101102 and the options record 101153, as the tests' queries expect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

// 025_VmTaxableIncome's pages in the running site, each test in a department of its own (the
// trial caps count every row of the department's table).
public class TaxableIncomeTests
{
    /// <summary>
    /// Returns the client pointed at the application and passes the unbracketed table name out in
    /// tb. Callers wrap it in brackets because it contains a space.
    /// </summary>
    static Site Book(out string tb)
    {
        string dep = Site.Unique("Book");
        tb = "Taxable " + dep;
        Site s = Site.InDepartment("Taxable", dep);
        s.Url = new Uri(Site.Root + "applications/TaxableIncome/");
        return s;
    }

    // A record put straight into the department's table, as the entry pages store it.
    static void Record(string tb, int pid, string title, string items)
    {
        Site.Scalar("insert into [" + tb + "] (Title, PID, Information) values ('" + title + "', " + pid + ", '"
            + WebUtility.HtmlEncode("<root>" + items + "</root>") + "')");
    }

    /// <summary>
    /// Finds a row's ID by its title, so titles within one test must be distinct.
    /// </summary>
    static string Id(string tb, string title)
    {
        return Site.Scalar("select ID from [" + tb + "] where Title='" + title + "'").ToString();
    }

    [Fact]
    public void IncomeIsAddedShownAndModified()
    {
        Site s = Book(out string tb);
        s.Get("income_category.aspx");
        s.Post(Site.Form("Information", "Salary\nInterest"), "Modify");
        s.Get("income.add.aspx");
        // Posting with no button is the category list's postback, which is expected to copy the
        // picked category into IncomeCategory.
        s.Post(Site.Form("IncomeCategoryList", "Interest"));
        Assert.Equal("Interest", s.Fields()["IncomeCategory"]);
        s.Post(Site.Form("Title", "Interest", "DA3", "2023", "DA2", "3", "DA1", "10", "IncomeAmount", "120.50", "TaxAmount", "12.05"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        s.Post(Site.Form("Title", "Wages", "IncomeCategory", "Salary", "IncomeAmount", "5000"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        s.Get("income.add.aspx");
        // A fresh add page with an existing title is refused with the page's duplicate message.
        s.Post(Site.Form("Title", "Interest"), "Add");
        Assert.Contains("The title is existed in the database.", s.Text);

        s.Get("detail_income.aspx");
        // Click follows the Edit link of the row with that record ID. After the modify, Invoice
        // leads to nolink.htm.
        s.Click(Id(tb, "Interest"), "Edit");
        s.Post(Site.Form("TaxAmount", "13.00"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        s.Post(null, "Invoice");
        Assert.EndsWith("/TaxableIncome/nolink.htm", s.Url.AbsolutePath);
        s.Get("detail_income.aspx");
        s.Click(Id(tb, "Interest"), "View");
        Assert.Equal("13.00", s.Fields()["TaxAmount"]);
        // Income added through the page is stored with PID 101100, the same PID that Record uses
        // for income.
        Assert.Equal("101100", Site.Scalar("select PID from [" + tb + "] where Title='Wages'").ToString());
    }

    [Fact]
    public void ExpensesAreAddedAndModifiedWithinTheTrialCap()
    {
        Site s = Book(out string tb);
        s.Get("expense_category.aspx");
        s.Post(Site.Form("Information", "Office\nDeprecation"), "Modify");
        s.Get("expense.add.aspx");
        s.Post(Site.Form("ExpenseCategoryList", "Office"));
        s.Post(Site.Form("Title", "Paper", "DA3", "2024", "DA2", "2", "DA1", "1", "ExpenseAmount", "400", "Private", "0.5"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        s.Post(Site.Form("Title", "Ink", "ExpenseAmount", "60"), "Add");
        s.Get("expense.add.aspx");
        s.Post(Site.Form("Title", "Paper"), "Add");
        Assert.Contains("The title is existed in the database.", s.Text);

        s.Get("detail_expense.aspx");
        s.Click(Id(tb, "Paper"), "Edit");
        s.Post(Site.Form("ExpenseAmount", "450"), "Modify");
        s.Get("detail_expense.aspx");
        // The edited Paper amount of 450 plus Ink's 60 gives the 510.00 total.
        Assert.Contains("Paper Office 450.00", s.Text);
        Assert.Contains("Total 510.00", s.Text);
        s.Click(Id(tb, "Paper"), "View");
        Assert.Equal("0.5", s.Fields()["Private"]);

        // Seventeen fillers on top of the rows already stored bring the table to the cap, so one
        // more add is refused with the trial limit message.
        for (int i = 0; i < 17; i++) Record(tb, 101101, "Filler" + i, "<D_T>1 May 2024</D_T><E_A>1</E_A>");
        s.Get("expense.add.aspx");
        s.Post(Site.Form("Title", "One too many"), "Add");
        Assert.Contains("The trial holds at most 20 records", s.Text);
    }

    [Fact]
    public void DepreciationOfAPickedCapitalExpense()
    {
        Site s = Book(out string tb);
        // Of these three purchases the lookup is expected to list only Laptop: Mouse shares its
        // category but is left out, and Desk is under Office.
        Record(tb, 101101, "Laptop", "<D_T>15 September 2023</D_T><E_C>Deprecation</E_C><E_A>10000</E_A><P_U>0.25</P_U>");
        Record(tb, 101101, "Mouse", "<D_T>1 October 2023</D_T><E_C>Deprecation</E_C><E_A>200</E_A>");
        Record(tb, 101101, "Desk", "<D_T>1 October 2023</D_T><E_C>Office</E_C><E_A>900</E_A>");
        s.Get("capital_purchase_lookup.aspx");
        Assert.Contains("Laptop", s.Text);
        Assert.DoesNotContain("Mouse", s.Text);
        Assert.DoesNotContain("Desk", s.Text);

        s.Get("depreciation.add.aspx");
        // Go1 with a lookup ID copies the purchase's amount and private share onto the
        // depreciation form.
        s.Post(Site.Form("lk_id1", Id(tb, "Laptop")), "Go1");
        Assert.Equal("10000.00", s.Fields()["Amount"]);
        Assert.Equal("0.25", s.Fields()["Private"]);
        // A non-numeric year count puts the parse exception's message into DTable instead of a
        // schedule.
        s.Post(Site.Form("Years", "five"), "Caculate");
        Assert.Contains("Input string was not in a correct format.", s.Fields()["DTable"]);
        s.Post(Site.Form("Years", "5", "Private", "0"), "Caculate");
        string table = s.Fields()["DTable"].Trim();
        // Each schedule row is year, opening value, depreciation and closing value. The first row
        // gives 10000.00 − 2383.56 = 7616.44, and the schedule ends in 2030.
        Assert.StartsWith("2024,   10000.00,    2383.56,    7616.44", table);
        Assert.EndsWith("2030,    1280.09,     384.03,     896.07", table);

        // Saving with Private 0.25 stores seven yearly amounts, the first cut by a quarter:
        // 2383.56 × 0.75 = 1787.67.
        s.Post(Site.Form("Title", "Laptop write-off", "Private", "0.25"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        string info = WebUtility.HtmlDecode((string)Site.Scalar("select Information from [" + tb + "] where PID=101102"));
        Assert.Contains("<N_N>7</N_N>", info);
        Assert.Contains("<D_0>1787.67</D_0>", info);
        // Detail opens the expense page of the purchase the schedule came from.
        s.Post(null, "Detail");
        Assert.EndsWith("/expense.aspx", s.Url.AbsolutePath);
        Assert.Equal("Laptop", s.Fields()["Title"]);

        s.Get("depreciation.modify.aspx?ID=" + Id(tb, "Laptop write-off"));
        // Modifying to four years with no private share recomputes the stored schedule, whose
        // amounts then include 2979.45.
        s.Post(Site.Form("Years", "4", "Private", "0"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        s.Get("depreciation.aspx?ID=" + Id(tb, "Laptop write-off"));
        Assert.Contains("2979.45", s.Fields()["DTable"]);
    }

    [Fact]
    public void DatedListsTotalByPeriodAndKeyword()
    {
        Site s = Book(out string tb);
        Record(tb, 101100, "Fees", "<D_T>10 March 2023</D_T><I_C>Consulting</I_C><I_A>1000</I_A><T_A>100</T_A>");
        Record(tb, 101100, "Royalty", "<D_T>10 March 2020</D_T><I_A>7</I_A><T_A>1</T_A>");
        Record(tb, 101101, "Rent", "<D_T>1 April 2023</D_T><E_C>Office</E_C><E_A>300</E_A>");
        s.Get("detail_income.aspx");
        // With no period set, every date counts: income is 1000 + 7 = 1007.00 and tax is 100 + 1 =
        // 101.00.
        Assert.Contains("Total 1007.00 Tax 101.00", s.Text);
        s.Get("detail_expense.aspx");
        Assert.Contains("Total 300.00", s.Text);

        s.Get("detail_all.aspx");
        Assert.Contains("Income 1007.00 Expenses 300.00 Balance 707.00 Tax 101.00", s.Text);
        // Limiting the period to calendar 2023 drops the 2020 royalty. That leaves 1000.00 income,
        // 100.00 tax and a balance of 1000 − 300 = 700.00.
        s.Post(Site.Form("DA3", "2023", "DA2", "1", "DA1", "1", "DB3", "2023", "DB2", "12", "DB1", "31"), "Period");
        Assert.Contains("Income 1000.00 Expenses 300.00 Balance 700.00 Tax 100.00", s.Text);
        // Keyword Rent matches only the expense, so income is 0.00 and the balance −300.00. The
        // row's Edit link goes to the expense modify page.
        s.Post(Site.Form("Keyword", "Rent"), "Go");
        Assert.Contains("Income 0.00 Expenses 300.00 Balance -300.00", s.Text);
        s.Click(Id(tb, "Rent"), "Edit");
        Assert.EndsWith("/expense.modify.aspx", s.Url.AbsolutePath);
        Assert.Equal("300", s.Fields()["ExpenseAmount"]);
    }

    [Fact]
    public void ReportsReadTheScheduleAndTheFinancialYear()
    {
        Site s = Book(out string tb);
        Record(tb, 101100, "Fees Mar", "<D_T>10 March 2023</D_T><I_A>1000</I_A>");
        Record(tb, 101100, "Fees Sep", "<D_T>1 September 2023</D_T><I_A>5000</I_A>");
        Record(tb, 101101, "Laptop", "<D_T>15 September 2023</D_T><E_A>10000</E_A>");
        Record(tb, 101101, "Paper", "<D_T>1 February 2024</D_T><E_A>400</E_A>");
        Record(tb, 101102, "Laptop 5y", "<D_T>15 September 2023</D_T><A_M>10000</A_M><N_N>2</N_N><Y_Y>2024</Y_Y><D_0>2383.56</D_0><D_1>2284.93</D_1>");

        s.Get("detail_depreciation.aspx");
        // With the period ending 30 June 2024, the list shows the 2023 row with the stored first
        // amount D_0. Moving only the end year to 2026 gives a total of 0.00.
        s.Post(Site.Form("DB3", "2024", "DB2", "6", "DB1", "30"), "Period");
        Assert.Contains("2023 Laptop 5y 09/15/2023 10000.00 2383.56", s.Text);
        Assert.Contains("Total 2383.56", s.Text);
        s.Post(Site.Form("DB3", "2026"), "Period");
        Assert.Contains("Total 0.00", s.Text);

        s.Get("options.aspx");
        // With the year starting in July, year 2022 holds only the March 2023 income. Year 2023
        // holds the September income less Paper and the depreciation: 5000 − 400 − 2383.56 =
        // 2216.44. Laptop's 10000 appears in neither expenses column.
        s.Post(Site.Form("first_month", "7"), "Submit");
        s.Get("detail_taxable_income.aspx");
        Assert.Contains("2022 1000.00 0.00 0.00 1000.00 2023 5000.00 400.00 2383.56 2216.44", s.Text);
        s.Get("options.aspx");
        // With calendar years, both incomes fall in 2023 (6000.00). 2024 carries only expenses and
        // depreciation: 0 − 400 − 2383.56 = −2783.56.
        s.Post(Site.Form("first_month", "1"), "Submit");
        s.Get("detail_taxable_income.aspx");
        Assert.Contains("2023 6000.00 0.00 0.00 6000.00 2024 0.00 400.00 2383.56 -2783.56", s.Text);
    }

    [Fact]
    public void SettingsAreStoredInTheirRecords()
    {
        Site s = Book(out string tb);
        s.Get("sys_low_value_pool.aspx");
        // The low value pool form saves its Amount, and the value is there when the page is
        // reloaded.
        s.Post(Site.Form("FirstYear", "2024", "Amount", "1500"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        s.Get("sys_low_value_pool.aspx");
        Assert.Equal("1500", s.Fields()["Amount"]);
        s.Get("options.aspx");
        s.Post(Site.Form("first_month", "7"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);
        s.Get("options.aspx");
        Assert.Equal("7", s.Fields()["first_month"]);
        // The first month is kept as F_M in the options record, read here by PID 101153.
        Assert.Contains("&lt;F_M&gt;7&lt;/F_M&gt;", (string)Site.Scalar("select Information from [" + tb + "] where PID=101153"));
    }
}
