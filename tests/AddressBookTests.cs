/*
 * Drives the address book pages over HTTP through Site and checks both the rendered text and the
 * rows written to the department's table. Book makes a fresh department under the Home category
 * and saves a two-line group list, so a test that calls it starts from its own data. Add opens the
 * add page by absolute path and posts a form. Results are read back straight from the database
 * with Site.Scalar. A second signed-in user then checks what the view, modify and group-list pages
 * show to someone other than the creator.
 */
using System.Collections.Generic;
using Xunit;

// 003_VmAddressBook: the address book of a department, each test in a department of its own;
// also the group lists and details pages of 002 and 003.
public class AddressBookTests
{
    /// <summary>
    /// Path prefix of the address book pages under Site.Root; bare page names in later Gets only
    /// work while the last page loaded sits in this folder.
    /// </summary>
    const string A = "applications/AddressBook/";

    static Site Book(out string dep)
    {
        // A unique name gives each test its own table, [Home dep], so records from other tests or
        // earlier runs never meet its assertions.
        dep = Site.Unique("A");
        Site s = Site.InDepartment("Home", dep);
        s.Get(A + "grouplist.aspx");
        // One group per line; the GroupList and Group fields later choose between these two
        // entries.
        s.Post(Site.Form("Information", "Family\nFriends"), "Modify");
        return s;
    }

    static void Add(Site s, params string[] kv)
    {
        // Site.Root makes the add page reachable from whatever page the Site is on.
        s.Get(Site.Root + A + "main.add.aspx");
        // kv is name, value, name, value, in the form Site.Form takes.
        s.Post(Site.Form(kv), "Add");
    }

    [Fact]
    public void KeepContacts()
    {
        Site s = Book(out string dep);
        s.Get("main.add.aspx");
        // A post with an event target and no button replays the dropdown's own postback before the
        // full form is added.
        s.Post(Site.Form("GroupList", "Friends"), null, "GroupList");
        s.Post(Site.Form("Title", "Ann", "Name", "Ann Lee", "Address", "3 Elm St", "Workphone", "1", "Homephone", "2", "Mobilephone", "3",
            "Faxnumber", "4", "Email", "ann@x.test", "Web", "ann.test", "Work", "Nurse", "OtherInfo", "tall", "PWV", "v", "PWE", "e"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // Modify is posted on the page the add left open and changes only Work, so the stored
        // record must now read Doctor, not Nurse.
        s.Post(Site.Form("Work", "Doctor"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        // Its Information column holds the fields as escaped tag and value text, checked piece by
        // piece below.
        string info = (string)Site.Scalar("select Information from [Home " + dep + "] where PID=100600");
        foreach (string t in new[] { "G_P&gt;Friends", "N_M&gt;Ann Lee", "A_D&gt;3 Elm", "W_P&gt;1", "H_P&gt;2", "M_P&gt;3", "F_X&gt;4", "E_M&gt;ann@", "W_B&gt;ann.test", "W_K&gt;Doctor", "O_I&gt;tall" })
            Assert.Contains(t, info);
        // Titles clash regardless of case: "ann" is refused because "Ann" exists.
        Add(s, "Title", "ann", "Name", "Dup");
        Assert.Contains("The title is existed in the database.", s.Text);
        Add(s, "Title", "Bob", "Name", "Bob Ray");
        string ann = Site.Scalar("select ID from [Home " + dep + "] where Title='Ann'").ToString();

        string name = Site.Unique("reader");
        // A second user, not the creator, with its rights written straight into VM_User.
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '-', '*', '*', '*', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        // Loading the banner with a and b selects the department that the following pages act on
        // for this user.
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Home&b=" + dep);
        u.Get(Site.Root + A + "main.aspx?ID=" + ann + "&PW=e");
        // e is the edit password, not the view one, so the view page shows no Name.
        Assert.Equal("", u.Fields()["Name"]);
        u.Get("main.aspx?ID=" + ann + "&PW=v");
        Assert.Equal("Doctor", u.Fields()["Work"]);
        // The edit password opens the modify page, which lists the saved groups.
        u.Get("main.modify.aspx?ID=" + ann + "&PW=e");
        Assert.Contains("<option value=\"Family\">", u.Body);
        // Taking Bob's title is refused; Delete then removes the row.
        u.Post(Site.Form("Title", "Bob"), "Modify");
        Assert.Contains("The title is existed in the database.", u.Text);
        u.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [Home " + dep + "] where ID=" + ann));
    }

    [Fact]
    public void ContactOverviews()
    {
        Site s = Book(out string dep);
        s.Get("information.aspx");
        // The business name is expected again as text on the phone overview.
        s.Post(Site.Form("BusinessName", "Our Book"), "Submit");
        Add(s, "Title", "Ann", "Name", "Ann Lee", "Group", "Friends", "Homephone", "555", "Web", "ann.test", "Work", "Nurse", "Address", "3 Elm St");
        Add(s, "Title", "Bob", "Name", "Bob Ray", "Group", "Family", "OtherInfo", "tall");
        s.Get("overview_phone.aspx");
        Assert.Contains("Our Book", s.Text);
        Assert.Contains("Bob Ray Family", s.Text);
        // Each row's cells read as one run of text: name, group, phone and the View and Edit
        // links.
        Assert.Contains("Ann Lee Friends 555 View Edit", s.Text);
        s.Get("overview_emailweb.aspx");
        Assert.Contains("Ann Lee Friends ann.test", s.Text);
        s.Get("overview_businessinformation.aspx");
        Assert.Contains("Ann Lee Friends Nurse", s.Text);
        s.Get("overview_additionalinformation.aspx");
        Assert.Contains("Bob Ray Family tall", s.Text);
        s.Get("overview_address.aspx");
        // Keyword filters on the address: Ann's Elm St matches, Bob has no address.
        s.Post(Site.Form("Keyword", "Elm"), "Go");
        Assert.Contains("Ann Lee Friends 3 Elm St", s.Text);
        Assert.DoesNotContain("Bob Ray", s.Text);
        // Clearing Keyword and choosing Family filters by group alone.
        s.Post(Site.Form("Keyword", "", "Group", "Family"), "Go");
        Assert.Contains("Bob Ray", s.Text);
        Assert.DoesNotContain("Ann Lee", s.Text);
        // An empty group brings every contact back.
        s.Post(Site.Form("Group", ""), "Go");
        Assert.Contains("Ann Lee", s.Text);
        // Click finds the grid row holding Bob's ID and follows its View link to the details page.
        s.Click(Site.Scalar("select ID from [Home " + dep + "] where Title='Bob'").ToString(), "View");
        Assert.EndsWith(A + "main.aspx", s.Url.AbsolutePath);
        Assert.Equal("Bob Ray", s.Fields()["Name"]);
    }

    [Fact]
    public void GroupsAndDetails()
    {
        string dep = Site.Unique("G");
        Site s = Site.InDepartment("Home", dep);
        // The Customer group list lives in the same department; setting it first lets the test
        // check the address book keeps its own list.
        s.Get("applications/Customer/grouplist.aspx");
        s.Post(Site.Form("Information", "Retail\nWholesale"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        s.Get("overview_address.aspx");
        // Customer's address overview lists its groups right after the placeholder option.
        Assert.Matches("\\(choose\\)</option>\\s*<option value=\"Retail\">", s.Body);
        s.Get(Site.Root + A + "grouplist.aspx");
        s.Post(Site.Form("Information", "Family"), "Modify");
        s.Get("main.add.aspx");
        Assert.Contains("<option value=\"Family\">", s.Body);
        Assert.DoesNotContain("Retail", s.Body);
        s.Get("information.aspx");
        s.Post(Site.Form("BusinessName", "Our Book", "Telephone", "555"), "Submit");
        // The business telephone lands in the row with this PID.
        Assert.Contains("T_E&gt;555", (string)Site.Scalar("select Information from [Home " + dep + "] where PID=100651"));

        // guest sees the group list but as read-only text with disabled controls.
        Site g = Site.SignedIn("guest", "guest");
        g.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Home&b=" + dep);
        g.Get(Site.Root + A + "grouplist.aspx");
        Assert.Contains("readonly", g.Body);
        Assert.Contains("Family", g.Text);
        Assert.Contains("disabled", g.Body);
    }
}
