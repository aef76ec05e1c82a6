/*
 * Drives the customer pages of a shop department through signed-in Site sessions, then checks both
 * the rendered pages and the department's table directly. Book builds a department with two groups
 * and two customers. User inserts a user row without super rights and moves a fresh session into a
 * department through the banner page. Id reads a customer's ID back by title. Bare page names such
 * as main.add.aspx are only used after a page in the customer folder has been loaded, so they
 * depend on the session's current location.
 */
using System.Collections.Generic;
using Xunit;

// 002_VmCustomer: the customer book of a department, each test in a department of its own.
public class CustomerTests
{
    /// <summary>
    /// Relative folder of the customer pages. It is prefixed with Site.Root wherever the session
    /// may be elsewhere.
    /// </summary>
    const string C = "applications/Customer/";

    // A department with the groups Retail and Wholesale and two customers: Acme (passwords v1/e1) and Bolt.
    static Site Book(out string dep)
    {
        // A fresh name per call keeps this book's groups and customers apart from the rows of
        // other tests.
        dep = Site.Unique("C");
        Site s = Site.InDepartment("Shop", dep);
        s.Get(C + "grouplist.aspx");
        // The group list is one newline-separated Information field. Acme and Bolt are then filed
        // under these two groups.
        s.Post(Site.Form("Information", "Retail\nWholesale"), "Modify");
        // Acme gets both passwords. The tests show that v1 (PWV) opens the view page and that only
        // e1 (PWE) opens the modify page.
        Add(s, "Title", "Acme", "Name", "Acme Pty", "Group", "Wholesale", "Address", "1 Main St", "Email", "a@acme.test", "PWV", "v1", "PWE", "e1");
        // Bolt has no passwords, so other users can see it, and its CustomerInfo is what the
        // business overview lists.
        Add(s, "Title", "Bolt", "Name", "Bolt Ltd", "Group", "Retail", "Address", "9 Side Rd", "CustomerInfo", "pays late");
        return s;
    }

    /// <summary>
    /// Loads the add page by absolute URL and posts the alternating name/value pairs with Add. The
    /// result is not checked here, so a rejected add only shows up in later assertions.
    /// </summary>
    static void Add(Site s, params string[] kv)
    {
        s.Get(Site.Root + C + "main.add.aspx");
        s.Post(Site.Form(kv), "Add");
    }

    // A user without super rights (Limited1 as given) working in Shop/dep.
    static Site User(string dep, string limited1)
    {
        string name = Site.Unique("clerk");
        // The row goes straight into VM_User. Super is '-', so passworded customers stay closed to
        // this user. Limited1 "-" confines the user to its own department, while "*" or "Shop/dep"
        // let it reach that department from elsewhere.
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '" + limited1 + "', '*', '*', '*', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        // Loading the banner with a=Shop and b=dep puts the session into that department. Tests
        // repeat this call to switch a user.
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Shop&b=" + dep);
        return u;
    }

    /// <summary>
    /// Brackets are needed because the table name holds a space. The lookup is by exact title and
    /// returns the ID as a string.
    /// </summary>
    static string Id(string dep, string title) { return Site.Scalar("select ID from [Shop " + dep + "] where Title='" + title + "'").ToString(); }

    [Fact]
    public void AddACustomer()
    {
        string dep = Site.Unique("C");
        Site s = Site.InDepartment("Shop", dep);
        s.Get(C + "grouplist.aspx");
        s.Post(Site.Form("Information", "Retail\nWholesale"), "Modify");
        s.Get("main.add.aspx");
        // The third argument names GroupList as the posting control, as a list change does. The
        // page answers by copying the pick into Group.
        s.Post(Site.Form("GroupList", "Wholesale"), null, "GroupList");
        Assert.Equal("Wholesale", s.Fields()["Group"]);
        s.Post(Site.Form("Title", "Acme", "Name", "Acme Pty", "Address", "1 Main St", "Mobilephone", "0400", "OtherInfo", "note"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // The page after Add stays on the new record, so Modify changes its address at once.
        s.Post(Site.Form("Address", "2 Main St"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        // The added customer is found by PID 101600. Information holds each field as an
        // HTML-encoded tag, and A_D must show the modified 2 Main St.
        string info = (string)Site.Scalar("select Information from [Shop " + dep + "] where PID=101600");
        foreach (string t in new[] { "N_M&gt;Acme Pty", "G_P&gt;Wholesale", "A_D&gt;2 Main St", "M_P&gt;0400", "O_I&gt;note" }) Assert.Contains(t, info);
        s.Get("main.add.aspx");
        // Titles are compared without case: ACME is refused against Acme, and the count stays at
        // 1.
        s.Post(Site.Form("Title", "ACME", "Name", "Other"), "Add");
        Assert.Contains("The title is existed in the database.", s.Text);
        Assert.Equal(1L, Site.Scalar("select count(*) from [Shop " + dep + "] where PID=101600"));
    }

    [Fact]
    public void ViewACustomerAlsoFromAnotherDepartment()
    {
        Site s = Book(out string dep);
        string acme = Id(dep, "Acme"), bolt = Id(dep, "Bolt");
        s.Get(Site.Root + C + "main.aspx?ID=" + acme);
        Assert.Equal("Acme Pty", s.Fields()["Name"]);
        // With Limited1 "-" and no password, Acme's fields come back empty. Passing PW=v1 fills
        // them.
        Site u = User(dep, "-");
        u.Get(Site.Root + C + "main.aspx?ID=" + acme);
        Assert.Equal("", u.Fields()["Name"]);
        u.Get("main.aspx?ID=" + acme + "&PW=v1");
        Assert.Equal("1 Main St", u.Fields()["Address"]);

        // A second department. The banner switches u into it, and TB names the first department's
        // table explicitly.
        string other = Site.Unique("D");
        Site.InDepartment("Shop", other);
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Shop&b=" + other);
        u.Get(Site.Root + C + "main.aspx?TB=Shop " + dep + "&ID=" + bolt);
        Assert.Contains("No 'Limited 1' permission to access.", u.Text);
        Assert.Equal("", u.Fields()["Name"]);
        // Both a wildcard and the exact "Shop/dep" grant access. The request lands on
        // limited1.aspx, which names the source department and shows the unprotected Bolt.
        foreach (string l in new[] { "*", "Shop/" + dep })
        {
            Site v = User(other, l);
            v.Get(Site.Root + C + "main.aspx?TB=Shop " + dep + "&ID=" + bolt);
            Assert.EndsWith("limited1.aspx", v.Url.AbsolutePath);
            Assert.Contains("Department Shop " + dep, v.Text);
            Assert.Equal("Bolt Ltd", v.Fields()["Name"]);
        }
    }

    [Fact]
    public void ModifyOrDeleteACustomer()
    {
        Site s = Book(out string dep);
        string acme = Id(dep, "Acme");
        Site u = User(dep, "-");
        // The view password v1 does not open the modify page. The edit password e1 does.
        u.Get(Site.Root + C + "main.modify.aspx?ID=" + acme + "&PW=v1");
        Assert.Equal("", u.Fields()["Name"]);
        u.Get("main.modify.aspx?ID=" + acme + "&PW=e1");
        Assert.Equal("Acme Pty", u.Fields()["Name"]);
        // The group dropdown is filled from the department's group list.
        Assert.Contains("<option value=\"Retail\">", u.Body);
        // Renaming Acme to the existing title Bolt is refused. The rename to Acme2 then succeeds
        // and stores the fax as F_X.
        u.Post(Site.Form("Title", "Bolt"), "Modify");
        Assert.Contains("The title is existed in the database.", u.Text);
        u.Post(Site.Form("Title", "Acme2", "Faxnumber", "02 999"), "Modify");
        Assert.Contains("Successfully modified.", u.Text);
        Assert.Contains("F_X&gt;02 999", (string)Site.Scalar("select Information from [Shop " + dep + "] where Title='Acme2'"));
        // The row is checked by the ID read before the rename, which shows that the rename keeps
        // the same ID.
        u.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [Shop " + dep + "] where ID=" + acme));
    }

    [Fact]
    public void CustomerOverviews()
    {
        Site s = Book(out string dep);
        // A raw row under PID 51 holds a business name in B_N. It is written pre-encoded because
        // Information is stored HTML-encoded, and the email/web overview must list it.
        Site.Scalar("insert into [Shop " + dep + "](PID, Information) values (51, '&lt;root&gt;&lt;B_N&gt;Acme Trading&lt;/B_N&gt;&lt;/root&gt;')");
        s.Get(Site.Root + C + "overview_emailweb.aspx");
        Assert.Contains("Acme Trading", s.Text);
        Assert.Contains("Acme Pty Wholesale a@acme.test View Edit", s.Text);
        s.Get("overview_businessinformation.aspx");
        Assert.Contains("Bolt Ltd Retail pays late", s.Text);
        s.Get("overview_additionalinformation.aspx");
        Assert.Contains("Bolt Ltd Retail View", s.Text);
        s.Get("overview_address.aspx");
        // The keyword Main matches only Acme's address, so Bolt drops out.
        s.Post(Site.Form("Keyword", "Main"), "Go");
        Assert.Contains("Acme Pty", s.Text);
        Assert.DoesNotContain("Bolt Ltd", s.Text);
        // The keyword is cleared and Retail is chosen through a list change, leaving only Bolt.
        s.Post(Site.Form("Keyword", "", "GroupList", "Retail"), null, "GroupList");
        Assert.Contains("Bolt Ltd Retail 9 Side Rd", s.Text);
        Assert.DoesNotContain("Acme Pty", s.Text);
        // Group All with Go brings both customers back.
        s.Post(Site.Form("Group", "All"), "Go");
        Assert.Contains("Acme Pty", s.Text);
        Assert.Contains("Bolt Ltd", s.Text);
        // The Edit link of Bolt's row leads to its modify page.
        s.Click(Id(dep, "Bolt"), "Edit");
        Assert.EndsWith(C + "main.modify.aspx", s.Url.AbsolutePath);
        Assert.Equal("Bolt Ltd", s.Fields()["Name"]);

        Site u = User(dep, "-");
        u.Get(Site.Root + C + "overview_address.aspx");
        // View on the passworded Acme sends the limited user to password.aspx. Submitting v1 there
        // opens the record.
        u.Click(Id(dep, "Acme"), "View");
        Assert.EndsWith(C + "password.aspx", u.Url.AbsolutePath);
        u.Post(Site.Form("PW", "v1"), "Submit");
        Assert.Equal("Acme Pty", u.Fields()["Name"]);
    }
}
