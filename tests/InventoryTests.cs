/*
 * Drives the Inventory pages through Site in new departments under Inv and checks both pages and
 * stored rows. Item records have PID 101700 and keep their fields as entity-encoded XML in
 * Information; Tag and Id find a record by its B_C value, and Tag reads one element from it.
 * Supplier records are written straight into the table and reached through options.aspx and
 * lookup.aspx.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// 014_VmInventory: items with barcode, price, tax, stock and supplier, in a department of their own.
public class InventoryTests
{
    const string Page = "applications/Inventory/";

    // A new department Inv/<dep> with items "barcode:item:price:tax:stock" added through the item page.
    internal static Site Items(out string dep, params string[] items)
    {
        dep = Site.Unique("Items");
        Site s = Site.InDepartment("Inv", dep);
        foreach (string item in items)
        {
            // Each spec needs all five colon-separated parts, and the item name doubles as the
            // title.
            string[] f = item.Split(':');
            s.Get(Site.Root + Page + "main.add.aspx");
            s.Post(Site.Form("Title", f[1], "Barcode", f[0], "Item", f[1], "Price", f[2], "TaxAmount", f[3], "Quantity", f[4]), "Add");
        }
        return s;
    }

    internal static string Tag(string dep, string barcode, string tag)
    {
        // The XML is stored encoded, so the pattern looks for &lt; and &gt; around the barcode;
        // Singleline lets a value span lines, and Trim drops the space around it.
        string info = (string)Site.Scalar("select Information from [Inv " + dep + "] where PID=101700 and Information like '%B_C&gt;" + barcode + "&lt;%'");
        return Regex.Match(info, "&lt;" + tag + "&gt;(.*?)&lt;/", RegexOptions.Singleline).Groups[1].Value.Trim();
    }

    internal static object Id(string dep, string barcode)
    {
        return Site.Scalar("select ID from [Inv " + dep + "] where PID=101700 and Information like '%B_C&gt;" + barcode + "&lt;%'");
    }

    // A supplier department Inv/<dep> with records of PID 101500, as no module of the suite writes them.
    internal static string Suppliers(params string[] names)
    {
        string dep = Site.Unique("Suppliers");
        Site.InDepartment("Inv", dep);
        foreach (string n in names)
        {
            // The name is encoded twice, once as text inside the XML and once more because the XML
            // itself is stored encoded; Title is encoded only once.
            string x = System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlEncode(n));
            Site.Scalar("insert into [Inv " + dep + "] ([DateTime], Author, Title, Information, PID) values (datetime('now'), 'Administrator', '" + System.Net.WebUtility.HtmlEncode(n) +
                "', '&lt;root&gt;&lt;N_M&gt;" + x + "&lt;/N_M&gt;&lt;A_D&gt;" + x + " Street&lt;/A_D&gt;&lt;/root&gt;', 101500)");
        }
        return dep;
    }

    [Fact]
    public void AddItem()
    {
        string dep;
        Site s = Items(out dep);
        s.Get(Site.Root + Page + "taxrate.aspx");
        // One tax rate per line, offered in TaxRateList.
        s.Post(Site.Form("Information", "10%\r\n0%"), "Modify");
        s.Get(Site.Root + Page + "main.add.aspx");
        s.Post(Site.Form("Price", "11.00", "TaxRateList", "10%"), null, "TaxRateList");
        // Posting with TaxRateList as the event source recomputes the tax out of a tax-inclusive
        // price: 11.00 at 10% gives 11.00 - 11.00/1.1 = 1.00.
        Assert.Equal("1.00", s.Fields()["TaxAmount"]);
        s.Post(Site.Form("Price", "", "TaxRateList", "0%"), null, "TaxRateList");
        // An empty price gives 0.00 rather than an error.
        Assert.Equal("0.00", s.Fields()["TaxAmount"]);
        s.Post(Site.Form("Price", "11.00", "TaxRateList", "10%"), null, "TaxRateList");
        s.Post(Site.Form("Title", "Apple", "Barcode", "1001", "Item", "Apple", "Quantity", "5", "SupplierName", "Acme", "spl_id", "7", "spl_nm", "Acme"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // The spl_id value, not the typed supplier name, lands in S_P_L.
        Assert.Equal("7", Tag(dep, "1001", "S_P_L"));
        Assert.Equal("1.00", Tag(dep, "1001", "T_A"));
        s.Get(Site.Root + Page + "main.add.aspx");
        s.Post(Site.Form("Title", "Other apple", "Barcode", "1001", "Item", "Apple"), "Add");
        // A repeated barcode is refused even under a new title.
        Assert.Contains("The barcode is existed.", s.Text);
        Assert.Equal(1L, Site.Scalar("select count(*) from [Inv " + dep + "] where PID=101700"));
    }

    [Fact]
    public void ViewItem()
    {
        string dep;
        Site s = Items(out dep, "1001:Apple:11.00:1.00:5");
        s.Get(Site.Root + Page + "main.aspx?ID=" + Id(dep, "1001"));
        Assert.Equal("Apple", s.Fields()["Item"]);
        s.Get(Site.Root + Page + "main.aspx?TB=" + System.Uri.EscapeDataString("Inv " + dep) + "&ID=" + Id(dep, "1001"));
        // A TB value naming the table ends on limited1.aspx, which still shows the price.
        Assert.Contains("limited1.aspx", s.Url.AbsolutePath);
        Assert.Equal("11.00", s.Fields()["Price"]);
    }

    [Fact]
    public void ModifyItemAndStock()
    {
        string dep;
        Site s = Items(out dep, "1001:Apple:11.00:1.00:5", "1002:Pear:2.20:0.20:7");
        s.Get(Site.Root + Page + "main.modify.aspx?ID=" + Id(dep, "1001"));
        s.Post(Site.Form("PWE", "secret"), "Modify");
        s.Get(Site.Root + Page + "main.modify.aspx?ID=" + Id(dep, "1001"));
        Assert.Equal("secret", s.Fields()["PWE"]);
        // IncDec adds to the stock, so 5 + 3 gives 8, and the stored PWE is kept.
        s.Post(Site.Form("IncDec", "3"), "Modify");
        Assert.Equal("8", Tag(dep, "1001", "Q_T"));
        Assert.Equal("secret", Site.Scalar("select PWEdit from [Inv " + dep + "] where Title='Apple'"));
        s.Post(Site.Form("Barcode", "1002"), "Modify");
        Assert.Contains("The barcode is existed.", s.Text);
        // After the refused barcode change, Delete removes the record and leaves only the other
        // item.
        s.Post(null, "Delete");
        Assert.Equal(1L, Site.Scalar("select count(*) from [Inv " + dep + "] where PID=101700"));
    }

    [Fact]
    public void ItemList()
    {
        string dep;
        Site s = Items(out dep, "1001:Apple:11.00:1.00:5", "1002:Pear:2.20:0.20:7");
        s.Get(Site.Root + Page + "overview_data.aspx");
        Assert.Contains("Records: 2", s.Text);
        // The keyword filters the list down to the one matching item.
        s.Post(Site.Form("Keyword", "Pear"), "Go");
        Assert.Contains("Records: 1", s.Text);
        s.Click(Id(dep, "1002").ToString(), "Edit");
        Assert.EndsWith("main.modify.aspx?ID=" + Id(dep, "1002"), s.Url.PathAndQuery);
        Assert.Equal("7", s.Fields()["Quantity"]);
    }

    [Fact]
    public void SupplierSettingsAndLookup()
    {
        string dep, spl = Suppliers("Acme", "Bolt");
        Site s = Items(out dep);
        s.Get(Site.Root + Page + "options.aspx");
        s.Post(Site.Form("Supplier", "Inv/NoSuchPlace"), "Submit");
        // A department that does not exist is refused.
        Assert.Contains("Wrong department.", s.Text);
        s.Post(Site.Form("Supplier", "Inv/" + spl), "Submit");
        s.Get(Site.Root + Page + "lookup.aspx?keyword=Bolt");
        // The lookup lists name, address and a Select link, and only for matching suppliers.
        Assert.Contains("Bolt Bolt Street Select", s.Text);
        Assert.DoesNotContain("Acme", s.Text);
        string id = Site.Scalar("select ID from [Inv " + spl + "] where Title='Bolt'").ToString();
        s.Get(Site.Root + Page + "main.add.aspx");
        // Posting an ID with Lookup fills SupplierName from that supplier record.
        s.Post(Site.Form("spl_id", id), "Lookup");
        Assert.Equal("Bolt", s.Fields()["SupplierName"]);
    }
}
