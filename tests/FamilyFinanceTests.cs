/*
 * Tests the family finance pages in one fixed department, FamilyFinance/Tests, whose table Fresh
 * empties before each test instead of using a unique name. xUnit runs the tests of one class one
 * after another by default, which this shared table needs. Add posts income or an expense dated in
 * Year and returns the new record's ID from the infoid field. Period posts a date range to a list
 * or statistics page. Year is last year's number, computed once, so every record and range in a
 * run falls in the same calendar year.
 */
using System;
using System.Collections.Generic;
using Xunit;

// 011_VmFamilyFinance: income and expenses in a department of its own, emptied before each test.
public class FamilyFinanceTests
{
    const string App = "applications/FamilyFinance/";
    static readonly string Year = (DateTime.Today.Year - 1).ToString();

    static Site Fresh()
    {
        Site s = Site.InDepartment("FamilyFinance", "Tests");
        // Every row goes, including the category lists and business name that earlier tests saved.
        Site.Scalar("delete from [FamilyFinance Tests]");
        return s;
    }

    static Site Open(Site s, string page) { s.Get(Site.Root + App + page); return s; }

    // Adds income or an expense through its add page and returns the new record's ID.
    static string Add(Site s, string kind, string title, string amount, int month, int day, string category = "", string sub = "")
    {
        Open(s, kind + ".add.aspx");
        // The amount field is named Income or Expense by kind. Category and subcategory default to
        // empty.
        s.Post(Site.Form("Title", title, kind == "income" ? "Income" : "Expense", amount, "Category", category, "SubCategory", sub,
            "DA3", Year, "DA2", month.ToString(), "DA1", day.ToString()), "Add");
        Assert.Contains("Added.", s.Text);
        // After Add the page shows the new record, whose ID sits in infoid.
        return s.Fields()["infoid"];
    }

    static Site Period(Site s, string page, int m1, int d1, int m2, int d2)
    {
        // DA fields give the start of the range, DB fields its end.
        Open(s, page).Post(Site.Form("DA3", Year, "DA2", m1.ToString(), "DA1", d1.ToString(), "DB3", Year, "DB2", m2.ToString(), "DB1", d2.ToString()), "Period");
        return s;
    }

    [Fact]
    public void IncomeAndExpensesAreRecorded()
    {
        Site s = Fresh();
        Open(s, "list_expense_category.aspx").Post(Site.Form("Information", "Food\nHouse"), "Modify");
        Open(s, "list_expense_subcategory.aspx").Post(Site.Form("Information", "Rent\nGroceries"), "Modify");
        Open(s, "expense.add.aspx");
        // An empty expense form starts at 0.00.
        Assert.Equal("0.00", s.Fields()["Expense"]);
        // List changes copy the picks into Category and SubCategory, stored as C_A and S_C.
        s.Post(Site.Form("CategoryList", "House"), null, "CategoryList");
        s.Post(Site.Form("SubCategoryList", "Rent"), null, "SubCategoryList");
        s.Post(Site.Form("Title", "Rent May", "Expense", "450.50", "DA3", Year, "DA2", "5", "DA1", "1"), "Add");
        Assert.Contains("Added.", s.Text);
        // Expenses are read under PID 100201 and income under 100200.
        string info = (string)Site.Scalar("select Information from [FamilyFinance Tests] where PID=100201");
        Assert.Contains("&lt;C_A&gt;House&lt;/C_A&gt;", info);
        Assert.Contains("&lt;S_C&gt;Rent&lt;/S_C&gt;", info);
        Assert.Contains("&lt;E_X&gt;450.50&lt;/E_X&gt;", info);

        Add(s, "income", "Pay May", "1200", 5, 15);
        Assert.Contains("&lt;I_N&gt;1200&lt;/I_N&gt;", (string)Site.Scalar("select Information from [FamilyFinance Tests] where PID=100200"));
        // Titles are unique across income and expenses alike.
        Open(s, "income.add.aspx").Post(Site.Form("Title", "Rent May"), "Add");
        Assert.Contains("This title is already used.", s.Text);
    }

    [Fact]
    public void RecordsAreViewedModifiedAndDeleted()
    {
        Site s = Fresh();
        string id = Add(s, "expense", "Shoes", "80", 4, 22, "Clothes");
        Open(s, "detail_expense.aspx").Click(id, "View");
        Assert.Equal("80", s.Fields()["Expense"]);
        s.Post(null, "Invoice");
        Assert.EndsWith(App + "nolink.htm", s.Url.AbsolutePath);
        Open(s, "detail_expense.aspx").Click(id, "Edit");
        var f = s.Fields();
        // The edit page splits the stored date back into unpadded year, month and day.
        Assert.Equal(new[] { Year, "4", "22" }, new[] { f["DA3"], f["DA2"], f["DA1"] });
        s.Post(Site.Form("Expense", "85", "InvoiceLink", "index.htm"), "Modify");
        Assert.Contains("Saved.", s.Text);
        s.Post(null, "Invoice");
        // The invoice link index.htm opens /vm/index.htm.
        Assert.EndsWith("/vm/index.htm", s.Url.AbsolutePath);
        Open(s, "expense.modify.aspx?ID=" + id).Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [FamilyFinance Tests] where ID=" + id));
    }

    [Fact]
    public void ListsTotalIncomeLessExpense()
    {
        Site s = Fresh();
        Add(s, "income", "Pay", "1200", 7, 1);
        // A non-numeric amount still saves and lists as 0.00.
        Add(s, "income", "Gift", "n/a", 7, 5);
        Add(s, "expense", "Rent", "450.50", 7, 10);
        Add(s, "expense", "Late", "9", 7, 11);
        // The end day is included: Rent on the 10th counts, Late on the 11th does not. 1200 −
        // 450.50 = 749.50.
        Period(s, "detail_all.aspx", 7, 1, 7, 10);
        Assert.Contains("income 1200.00 · expense 450.50 · total 749.50", s.Text);
        Assert.Contains("Gift 0.00", s.Text);
        Assert.DoesNotContain("Late", s.Text);
        s.Post(Site.Form("Keyword", "Rent"), "Go");
        Assert.Contains("income 0.00 · expense 450.50 · total -450.50", s.Text);
        Open(s, "detail_expense.aspx").Post(null, "All");
        // All drops the date range: 450.50 + 9 = 459.50.
        Assert.Contains("total 459.50", s.Text);
    }

    [Fact]
    public void SharesAreOfThePeriodTotal()
    {
        Site s = Fresh();
        Add(s, "income", "Pay", "900", 8, 1, "Salary", "Monthly");
        Add(s, "income", "Gift 1", "200", 8, 2);
        Add(s, "income", "Gift 2", "100", 8, 3, "", "Bonus");
        Add(s, "income", "Odd", "x", 8, 20);
        // 1 to 3 August totals 900 + 200 + 100 = 1200. Salary is 900/1200 = 75%, and the 300
        // without a category is 25%.
        Period(s, "statistics_income_category.aspx", 8, 1, 8, 3);
        Assert.Contains("total 1200.00", s.Text);
        Assert.Contains("Salary 900.00 75.00", s.Text);
        Assert.Contains("300.00 25.00", s.Text);
        Period(s, "statistics_income_subcategory.aspx", 8, 1, 8, 3);
        // Bonus is 100/1200 = 8.33%.
        Assert.Contains("Bonus 100.00 8.33", s.Text);
        Period(s, "statistics_income_category.aspx", 8, 20, 8, 20);
        // A range holding only the non-numeric amount totals zero, and the shares show 0.00.
        Assert.Contains("Percentage 0.00 0.00", s.Text);
    }

    [Fact]
    public void MonthlySummaryStartsAtTheFirstOfTheMonth()
    {
        Site s = Fresh();
        Add(s, "income", "Pay Sep", "1200", 9, 15);
        Add(s, "expense", "Rent Oct", "450.50", 10, 1);
        Add(s, "income", "Pay Oct", "1000", 10, 15);
        Add(s, "expense", "Food Nov", "100", 11, 2);
        // The range starts on 20 October but the summary starts on 1 October. It therefore counts
        // Rent Oct, giving expenses of 450.50 + 100 = 550.50, and leaves out September.
        Period(s, "statistics_monthly.aspx", 10, 20, 11, 30);
        Assert.Contains("income 1000.00 · expense 550.50 · total 449.50", s.Text);
        Assert.Contains("1000.00 450.50", s.Text);
        Assert.DoesNotContain("1200.00", s.Text);
    }

    [Fact]
    public void ListLinesAndBusinessNameAppear()
    {
        Site s = Fresh();
        Open(s, "list_income_subcategory.aspx").Post(Site.Form("Information", "Bonus\nMonthly pay"), "Modify");
        Assert.Contains("Saved.", s.Text);
        Open(s, "information.aspx").Post(Site.Form("BusinessName", "The Browns"), "Submit");
        Open(s, "income.add.aspx");
        Assert.Contains("<option value=\"Monthly pay\">Monthly pay</option>", s.Body);
        Open(s, "statistics_monthly.aspx");
        // The saved business name appears on the statistics pages.
        Assert.Contains("The Browns", s.Text);
    }
}
