/*
 * Tests the budget control pages against one shared department, BudgetControl Tests, which Fresh
 * empties at the start of each test; xUnit runs the tests of one class one after another. Add
 * fills a receipt or payment form, sets a day of last year through three date fields, posts it and
 * reads the new record's ID back from the page. Clerk signs in a second user and selects the same
 * department, so tests can check what passwords and the super user's rights change. Records are
 * checked both on the pages and in the stored Information column.
 */
using System;
using System.Collections.Generic;
using Xunit;

// 007_VmBudgetControl: receipts and payments in a department of its own, emptied before each test.
public class BudgetControlTests
{
    const string App = "applications/BudgetControl/";
    /// <summary>
    /// The year for all dates the tests enter, fixed once when the class loads.
    /// </summary>
    static readonly string Year = (DateTime.Today.Year - 1).ToString();

    static Site Fresh()
    {
        Site s = Site.InDepartment("BudgetControl", "Tests");
        // Deletes every row of the shared table, settings included, so no earlier test's records
        // change the totals.
        Site.Scalar("delete from [BudgetControl Tests]");
        return s;
    }

    static Site Open(Site s, string page) { s.Get(Site.Root + App + page); return s; }

    // Adds a receipt or payment through its add page and returns the new record's ID.
    static string Add(Site s, string kind, string title, string amount, int month, int day, params string[] more)
    {
        Open(s, kind + ".add.aspx");
        var f = Site.Form(more);
        // The named fields are set after Form(more), so they override the same names given in
        // more.
        f["Title"] = title; f["Amount"] = amount; f["DA3"] = Year; f["DA2"] = month.ToString(); f["DA1"] = day.ToString();
        s.Post(f, "Add");
        Assert.Contains("Added.", s.Text);
        // After an add the page's infoid field holds the new record's ID.
        return s.Fields()["infoid"];
    }

    static Site Clerk()
    {
        string name = Site.Unique("clerk");
        // A user other than the administrator; the tests check that it cannot save options and
        // sees amounts only with the view password.
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '*', '*', '*', '-', '')");
        Site c = Site.SignedIn(name, "pw");
        c.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=BudgetControl&b=Tests");
        return c;
    }

    [Fact]
    public void ReceiptsAndPaymentsAreRecorded()
    {
        Site s = Fresh();
        Open(s, "list_project.aspx").Post(Site.Form("Information", "Roof\nGarden"), "Modify");
        Open(s, "list_payment.aspx").Post(Site.Form("Information", "Timber\nLabour"), "Modify");
        Open(s, "payment.add.aspx");
        // A new payment's amount starts at 0.00.
        Assert.Equal("0.00", s.Fields()["Amount"]);
        // Each dropdown posts back on its own before the add, as a browser would.
        s.Post(Site.Form("ProjectCategoryList", "Garden"), null, "ProjectCategoryList");
        s.Post(Site.Form("CategoryList", "Labour"), null, "CategoryList");
        s.Post(Site.Form("Title", "Digging", "Amount", "40.50", "DA3", Year, "DA2", "3", "DA1", "9"), "Add");
        Assert.Contains("Added.", s.Text);
        string info = (string)Site.Scalar("select Information from [BudgetControl Tests] where PID=101201 and Title='Digging'");
        Assert.Contains("&lt;P_J&gt;Garden&lt;/P_J&gt;", info);
        Assert.Contains("&lt;C_A&gt;Labour&lt;/C_A&gt;", info);
        Assert.Contains("&lt;A_M&gt;40.50&lt;/A_M&gt;", info);
        // Only the year part of the stored date is checked.
        Assert.Contains(new DateTime(int.Parse(Year), 3, 9).Year + "&lt;/D_T&gt;", info);

        Add(s, "receipt", "Grant", "150.00", 3, 10);
        // Receipts are stored with a different PID from the payment above.
        Assert.Equal(101200, Site.Scalar("select PID from [BudgetControl Tests] where Title='Grant'"));
        // Titles are unique across receipts and payments.
        Open(s, "receipt.add.aspx").Post(Site.Form("Title", "Digging"), "Add");
        Assert.Contains("This title is already used.", s.Text);
    }

    [Fact]
    public void RecordsAreViewedModifiedAndDeleted()
    {
        Site s = Fresh();
        string id = Add(s, "receipt", "Sale", "20.00", 5, 17, "PWV", "sesame", "PWE", "edit");
        // Edit on the receipt list opens the modify page, with the date split back into year,
        // month and day.
        Open(s, "detail_receipt.aspx").Click(id, "Edit");
        Assert.Contains("receipt.modify.aspx?ID=" + id, s.Url.ToString());
        var f = s.Fields();
        Assert.Equal(new[] { Year, "5", "17" }, new[] { f["DA3"], f["DA2"], f["DA1"] });
        s.Post(Site.Form("Amount", "25.00", "DA1", "18"), "Modify");
        Assert.Contains("Saved.", s.Text);
        // With no invoice link set, Invoice lands on nolink.htm.
        s.Post(null, "Invoice");
        Assert.EndsWith(App + "nolink.htm", s.Url.AbsolutePath);

        Site c = Clerk();
        Open(c, "receipt.aspx?ID=" + id);
        // Without the view password the clerk sees no amount.
        Assert.Equal("", c.Fields()["Amount"]);
        Open(c, "receipt.aspx?ID=" + id + "&PW=sesame");
        Assert.Equal("25.00", c.Fields()["Amount"]);
        Assert.Contains("18", c.Fields()["DT"]);
        // The edit password lets the clerk delete the record.
        Open(c, "receipt.modify.aspx?ID=" + id + "&PW=edit").Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [BudgetControl Tests] where ID=" + id));
    }

    [Fact]
    public void ListsTotalTheChosenPeriod()
    {
        Site s = Fresh();
        Add(s, "receipt", "Grant", "150.00", 6, 1, "OtherInfo", "council");
        // A non-numeric amount is kept and listed as 0.00.
        Add(s, "receipt", "Odd", "abc", 6, 10);
        Add(s, "payment", "Timber", "40.50", 6, 10);
        Add(s, "payment", "Later", "5.00", 6, 11);
        // The period from the 1st to the 10th of June takes Grant, Odd and Timber but not Later on
        // the 11th: 150.00 - 40.50 = 109.50.
        Open(s, "detail_all.aspx").Post(Site.Form("DA3", Year, "DA2", "6", "DA1", "1", "DB3", Year, "DB2", "6", "DB1", "10"), "Period");
        Assert.Contains("receipts 150.00 · payments 40.50 · balance 109.50", s.Text);
        Assert.Contains("Odd 0.00", s.Text);
        Assert.DoesNotContain("Later", s.Text);
        // The keyword matches Grant's OtherInfo only, so payments total 0.00.
        s.Post(Site.Form("Keyword", "council"), "Go");
        Assert.Contains("receipts 150.00 · payments 0.00 · balance 150.00", s.Text);
        // All drops the period: payments 40.50 + 5.00 = 45.50.
        Open(s, "detail_payment.aspx").Post(null, "All");
        Assert.Contains("total 45.50", s.Text);
    }

    [Fact]
    public void OptionsAreForSuperUsersOnly()
    {
        Site s = Fresh();
        Open(s, "options.aspx").Post(Site.Form("first_month", "7"), "Submit");
        Assert.Contains("Saved.", s.Text);
        Site c = Clerk();
        Open(c, "options.aspx").Post(Site.Form("first_month", "3"), "Submit");
        Assert.DoesNotContain("Saved.", c.Text);
        // The clerk's 3 was not stored; the super user's 7 remains.
        Assert.Contains("&lt;F_M&gt;7&lt;/F_M&gt;", (string)Site.Scalar("select Information from [BudgetControl Tests] where PID=101251"));
    }

    [Fact]
    public void ListLinesAndBusinessNameAppear()
    {
        Site s = Fresh();
        Open(s, "list_receipt.aspx").Post(Site.Form("Information", "Grant\nRent in"), "Modify");
        Assert.Contains("Saved.", s.Text);
        Open(s, "information.aspx").Post(Site.Form("BusinessName", "Smith Building"), "Submit");
        Open(s, "receipt.add.aspx");
        // Each line of the receipt list becomes an option of the add page's dropdown.
        Assert.Contains("<option value=\"Rent in\">Rent in</option>", s.Body);
        Open(s, "detail_all.aspx");
        Assert.Contains("Smith Building", s.Text);
    }
}
