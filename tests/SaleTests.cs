/*
 * Tests the point-of-sale pages against inventories built with the Items and Tag helpers imported
 * from InventoryTests. Till builds a fresh inventory, a customer department holding one
 * hand-written record, and a sale department linked to both. It leaves the Site on the options
 * page. Each test scans items, transacts or deletes, and then checks the stock left in the item
 * tags and the sale rows in the department's table.
 */
using static InventoryTests;
using Xunit;

// 020_VmSale: the point of sale lowers the stock of 014's items; deleting a sale puts it back.
public class SaleTests
{
    const string Page = "applications/Sale/";

    // A sale department on a new inventory (Apple 1001 at 11.00 with tax 1.00, Pear 1002) and a customer
    // department holding one record in the shape 002_VmCustomer writes (PID 101600, N_M, A_D ...).
    static Site Till(out string inv, out string sell, out string customer)
    {
        Items(out inv, "1001:Apple:11.00:1.00:5", "1002:Pear:2.20:0.20:7");
        string ctm = Site.Unique("Customers");
        Site.InDepartment("Sell", ctm);
        // The customer's Information is an HTML-encoded XML string under PID 101600, inserted
        // straight into the table.
        Site.Scalar("insert into [Sell " + ctm + "] ([DateTime], Author, Title, Keyword, Link, Information, Visit, PWView, PWEdit, PID, [Group]) values (datetime('now'), 'Administrator', 'Jones', '', '', " +
            "'&lt;root&gt;&lt;N_M&gt;Ann Jones&lt;/N_M&gt;&lt;G_P&gt;&lt;/G_P&gt;&lt;A_D&gt;5 Bay Rd&lt;/A_D&gt;&lt;W_P&gt;&lt;/W_P&gt;&lt;M_P&gt;&lt;/M_P&gt;&lt;F_X&gt;&lt;/F_X&gt;&lt;E_M&gt;&lt;/E_M&gt;&lt;C_I&gt;&lt;/C_I&gt;&lt;O_I&gt;&lt;/O_I&gt;&lt;/root&gt;', 0, '', '', 101600, '')");
        customer = Site.Scalar("select ID from [Sell " + ctm + "]").ToString();
        sell = "Sell " + Site.Unique("Till");
        Site s = Site.InDepartment("Sell", sell.Substring(5));
        s.Get(Site.Root + Page + "options.aspx");
        // A customer department that does not exist is refused, so the form is posted again with
        // the real one.
        s.Post(Site.Form("Inventory", "Inv/" + inv, "Custom", "Sell/NoSuchPlace"), "Submit");
        Assert.Contains("Wrong department.", s.Text);
        s.Post(Site.Form("Inventory", "Inv/" + inv, "Custom", "Sell/" + ctm), "Submit");
        return s;
    }

    [Fact]
    public void Sell()
    {
        string inv, sell, customer;
        Site s = Till(out inv, out sell, out customer);
        // The inventory option does not change to a department that does not exist; the reload
        // below still shows the real one.
        s.Post(Site.Form("Inventory", "Inv/NoSuchPlace"), "Submit");
        s.Get(Site.Root + Page + "options.aspx");
        Assert.Equal("Inv/" + inv, s.Fields()["Inventory"]);
        s.Get(Site.Root + Page + "main.add.aspx");
        s.Post(Site.Form("code", "999", "qty", "1"), "Scan");
        Assert.Contains("No 999 record", s.Text);
        // A non-numeric quantity is rejected with Error.
        s.Post(Site.Form("code", "1001", "qty", "two"), "Scan");
        Assert.Contains("id=\"Msg\">Error<", s.Body);
        s.Post(Site.Form("code", "1001", "qty", "2"), "Scan");
        s.Post(Site.Form("code", "1002", "qty", "3"), "Scan");
        // Pear: 3 × 2.20 = 6.60, with 3 × 0.20 = 0.60 tax.
        Assert.Contains("Pear 3 $2.20 $0.20 $6.60 $0.60 1002", s.Text);
        s.Post(Site.Form("code", "9787111065203"), "Scan");
        // After this scan the total counts only the two Apples: 2 × 11.00 = 22.00, with 2 × 1.00 =
        // 2.00 GST.
        Assert.Contains("Total 22.00 (GST included 2.00 )", s.Text);
        // A second session in the same department, so opening the lookup page leaves the open sale
        // in s untouched.
        Site l = Site.InDepartment("Sell", sell.Substring(5));
        l.Get(Site.Root + Page + "lookup2.aspx?keyword=Jones");
        Assert.Contains(customer + " Ann Jones 5 Bay Rd Select", l.Text);
        s.Post(Site.Form("ctm_id", customer), "Lookup");
        Assert.Contains("Ann Jones, 5 Bay Rd", s.Text);
        s.Post(Site.Form("P1", "50"), "Change");
        // Change is 50 - 22.00 = 28.00.
        Assert.Equal("28.00", s.Fields()["P2"]);
        s.Post(null, "Transact");
        Assert.Contains("Successful", s.Text);
        // The stock of 5 Apples drops by the 2 sold, leaving 3.
        Assert.Equal("3", Tag(inv, "1001", "Q_T"));
        // The sale's title includes the customer's name and address picked by the lookup.
        Assert.Contains("Ann Jones, 5 Bay Rd", (string)Site.Scalar("select Title from [" + sell + "] where PID=101800"));

        s.Get(Site.Root + Page + "export.add.aspx");
        s.Post(Site.Form("code", "1001", "qty", "1"), "Scan");
        // An export line carries no tax: 11.00 with 0.00 GST.
        Assert.Contains("Apple 1 $11.00 Export $0.00 $11.00 $0.00 1001", s.Text);
        s.Post(Site.Form("code", "9787302048695"), "Scan");
        // After this scan the stock is 2, one Apple below what the sale left.
        Assert.Equal("2", Tag(inv, "1001", "Q_T"));
    }

    [Fact]
    public void SalesReceiptListAndDelete()
    {
        string inv, sell, customer;
        Site s = Till(out inv, out sell, out customer);
        s.Get(Site.Root + Page + "lookup1.aspx?keyword=Pear");
        // The item lookup matches by keyword and lists only Pear.
        Assert.Contains("1002 Pear Select", s.Text);
        Assert.DoesNotContain("Apple", s.Text);
        s.Get(Site.Root + Page + "main.add.aspx");
        s.Post(Site.Form("code", "1001", "qty", "2"), "Scan");
        s.Post(Site.Form("code", "1002", "qty", "3"), "Scan");
        s.Post(null, "Transact");
        string id = Site.Scalar("select ID from [" + sell + "] where PID=101800").ToString();
        s.Get(Site.Root + Page + "overview_data.aspx");
        s.Post(null, "All");
        Assert.Contains(": 1 records", s.Text);
        // 2 × 11.00 + 3 × 2.20 = 28.60, with 2.00 + 0.60 = 2.60 GST.
        Assert.Contains(" 28.60 View Delete", s.Text);
        s.Click(id, "View");
        Assert.Contains("Total 28.60 (GST included 2.60 )", s.Text);
        s.Get(Site.Root + Page + "main.aspx?TB=" + System.Uri.EscapeDataString(sell) + "&ID=" + id);
        // Opening the sale directly by table and ID lands on limited1.aspx.
        Assert.Contains("limited1.aspx", s.Url.AbsolutePath);
        Assert.Contains("Apple 2 $11.00 $1.00 $22.00 $2.00 1001", s.Text);
        // Pear stock 7 - 3 = 4.
        Assert.Equal("4", Tag(inv, "1002", "Q_T"));
        s.Get(Site.Root + Page + "overview_data.aspx");
        s.Post(null, "All");
        s.Click(id, "Delete");
        Assert.Contains(": 0 records", s.Text);
        // Deleting the sale puts back both lines: Pear 4 + 3 = 7 and Apple 3 + 2 = 5.
        Assert.Equal("7", Tag(inv, "1002", "Q_T"));
        Assert.Equal("5", Tag(inv, "1001", "Q_T"));
    }
}
