/*
 * Tests the purchase pages against inventories built with the Items, Suppliers and Tag helpers
 * imported from InventoryTests. Desk builds a fresh inventory, supplier department and purchase
 * department, links them on options.aspx, and leaves the Site on the add page. Each test therefore
 * starts from an empty purchase. Stock is checked through the item tags after each transaction or
 * deletion.
 */
using static InventoryTests;
using Xunit;

// 019_VmPurchase: the purchase desk raises the stock of 014's items; deleting a purchase lowers it again.
public class PurchaseTests
{
    const string Page = "applications/Purchase/";

    // A purchase department set up on a new inventory (Apple 1001 without supplier, Pear 1002) and supplier department.
    static Site Desk(out string inv, out string spl, out string buy)
    {
        Items(out inv, "1001:Apple:11.00:1.00:5", "1002:Pear:2.20:0.20:7");
        spl = Suppliers("Smith & Co");
        // buy holds the full table name "Buy <department>"; Substring(4) drops the "Buy " prefix
        // to get the department alone.
        buy = "Buy " + Site.Unique("Desk");
        Site s = Site.InDepartment("Buy", buy.Substring(4));
        s.Get(Site.Root + Page + "options.aspx");
        // Both options take a "category/department" reference, and here both departments are in
        // Inv.
        s.Post(Site.Form("Inventory", "Inv/" + inv, "Supplier", "Inv/" + spl), "Submit");
        s.Get(Site.Root + Page + "main.add.aspx");
        return s;
    }

    [Fact]
    public void RecordPurchase()
    {
        string inv, spl, buy;
        Site s = Desk(out inv, out spl, out buy);
        s.Post(Site.Form("code", "999", "qty", "1", "Price", "1.00"), "Scan");
        Assert.Contains("No 999 record", s.Text);
        // A scan with an empty price is rejected with Error.
        s.Post(Site.Form("code", "1001", "qty", "2", "Price", ""), "Scan");
        Assert.Contains("id=\"Msg\">Error<", s.Body);
        s.Post(Site.Form("code", "1001", "qty", "2", "Price", "9.00"), "Scan");
        s.Post(Site.Form("SupplierWord", "Smith"), "Lookup");
        Assert.Equal("Smith & Co", s.Fields()["SupplierName"]);
        s.Post(Site.Form("code", "1002", "qty", "3", "Price", "12.50"), "Scan");
        s.Post(Site.Form("code", "1002", "qty", "4", "Price", "1.00"), "Scan");
        // Deletes the Pear line with quantity 4. That leaves 2 × 9.00 + 3 × 12.50 = 55.50, and
        // paying 100 gives 44.50 change.
        s.Click("4", "Delete");
        Assert.Contains("Total 55.50", s.Text);
        s.Post(Site.Form("P1", "100"), "Change");
        Assert.Equal("44.50", s.Fields()["P2"]);
        s.Post(null, "Transact");
        Assert.Contains("Successful", s.Text);
        // Stock rises by the bought quantities: Apple 5 + 2 = 7, Pear 7 + 3 = 10. Apple was
        // scanned before the supplier lookup and keeps no supplier link; Pear, scanned after it,
        // gets one.
        Assert.Equal("7", Tag(inv, "1001", "Q_T"));
        Assert.Equal("", Tag(inv, "1001", "S_P_L"));
        Assert.Equal("10", Tag(inv, "1002", "Q_T"));
        Assert.Equal("Smith &amp;amp; Co", Tag(inv, "1002", "S_N"));
        // The supplier row's title is stored encoded once, while the name kept in the item tag is
        // encoded twice.
        Assert.Equal(Site.Scalar("select ID from [Inv " + spl + "] where Title='Smith &amp; Co'").ToString(), Tag(inv, "1002", "S_P_L"));
        Assert.Equal("12.50", Tag(inv, "1002", "S_P"));
    }

    [Fact]
    public void PurchaseListViewAndDelete()
    {
        string inv, spl, buy;
        Site s = Desk(out inv, out spl, out buy);
        s.Post(Site.Form("code", "1002", "qty", "3", "Price", "2.00"), "Scan");
        s.Post(null, "Transact");
        Assert.Equal("10", Tag(inv, "1002", "Q_T"));
        // The extra row contains "6.00" but has PID 0, so the keyword search still counts only the
        // purchase (PID 101900, total 3 × 2.00 = 6.00).
        Site.Scalar("insert into [" + buy + "] ([DateTime], Title, Information, PID) values (datetime('now'), 'Note 6.00', '', 0)");
        string id = Site.Scalar("select ID from [" + buy + "] where PID=101900").ToString();
        s.Get(Site.Root + Page + "overview_data.aspx");
        s.Post(Site.Form("Keyword", "6.00"), "All");
        Assert.Contains(": 1 records", s.Text);
        s.Click(id, "View");
        Assert.Contains("Pear 3 $2.00 $6.00 1002", s.Text);
        s.Get(Site.Root + Page + "overview_data.aspx");
        s.Post(null, "All");
        s.Click(id, "Delete");
        Assert.Contains(": 0 records", s.Text);
        // Deleting the purchase takes its 3 back off Pear: 10 - 3 = 7.
        Assert.Equal("7", Tag(inv, "1002", "Q_T"));
        s.Get(Site.Root + Page + "options.aspx");
        // A department that does not exist is refused, and the saved Supplier option keeps its old
        // value.
        s.Post(Site.Form("Supplier", "Inv/NoSuchPlace"), "Submit");
        Assert.Contains("Wrong department.", s.Text);
        s.Get(Site.Root + Page + "options.aspx");
        Assert.Equal("Inv/" + spl, s.Fields()["Supplier"]);
    }
}
