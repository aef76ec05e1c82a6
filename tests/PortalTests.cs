/*
 * Tests the information center portal: choosing a department, the tree menu, directory and list
 * searches, opening documents and the add, modify, delete and forum flows. Each test signs in a
 * session, selects a Library or Office department through banner.aspx, seeds rows with Doc or raw
 * SQL and then drives the pages. Grid, header and pager links are followed by finding their
 * __doPostBack target with Target. Users without the super right come from Clerk or inline VM_User
 * rows, so password and right checks can be seen from their side. Results are checked in page
 * text, in the URL reached and in the table itself.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// 013_VmInformationCenter: the portal and the pages reached from it.
public class PortalTests
{
    [Fact]
    public void DepartmentChoiceSetsTheIdentityOrSignsOut()
    {
        Site s = Site.SignedIn();
        s.Get("applications/InformationCenter/frame/contents.aspx");
        // The administrator's contents list offers the Office General department.
        Assert.Contains("todo('Office','General')", s.Body);
        s.Get("banner.aspx?a=Office&b=General");
        // Choosing a department the administrator may use leaves Logout at 0 and turns Post on.
        Assert.Contains("var Logout=0;var Post=1;var Type=0;", s.Body);
        Site.Scalar("insert into [Office General](Title, Keyword, Information, [DateTime]) values ('t', 'Plans Roads', '<root></root>', '2024-01-01')");
        s.Get("treemenu.aspx");
        // A keyword of two words becomes the folder Roads nested under the first level E00.
        Assert.Contains("=insFld(E00, gFld('Roads','javascript:open_dir(\"Plans Roads\")'))", s.Body);

        string name = Site.Unique("reader");
        // This reader may read only Office/Other, so no department shows in the contents list and
        // choosing Office/General sets Logout to 1.
        Site.Scalar("insert into VM_User(Username, [Password], [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', 'Office/Other', '-', '-', '-', '')");
        Site r = Site.SignedIn(name, "pw");
        r.Get("applications/InformationCenter/frame/contents.aspx");
        Assert.DoesNotContain("todo('", r.Body);
        r.Get("banner.aspx?a=Office&b=General");
        Assert.Contains("Logout=1", r.Body);
    }

    static readonly string IC = Site.Root + "applications/InformationCenter/";

    // The __doPostBack target of the link `label` (grid cells, header and pager links).
    static string Target(Site s, string label)
    {
        // Searches the decoded body for an anchor whose text is exactly label; the capture is the
        // first argument of its __doPostBack call, such as the target of pager link "2".
        Match m = Regex.Match(WebUtility.HtmlDecode(s.Body), "__doPostBack\\('([^']*)',''\\)\"[^>]*>" + Regex.Escape(label) + "<");
        Assert.True(m.Success, "no link " + label + ":\n" + s.Text);
        return m.Groups[1].Value;
    }

    /// <summary>
    /// Inserts a document with Visit 0 and Information "text of " plus the title; extra and values
    /// add columns and must each start with a comma, as in ", PID" and ", 9413".
    /// </summary>
    static int Doc(string table, string title, string keyword, string extra = "", string values = "")
    {
        Site.Scalar("insert into [" + table + "](Title, Keyword, Information, [DateTime], Visit" + extra + ") values ('" + title + "', '" + keyword + "', 'text of " + title + "', '2024-01-01', 0" + values + ")");
        // The new row is taken to be the one with the highest ID in the table.
        return Convert.ToInt32(Site.Scalar("select max(ID) from [" + table + "]"));
    }

    // Administrator in a Library department added with the check box `flag` (Forum, Individual).
    static Site Department(string department, string flag)
    {
        Site s = Site.SignedIn();
        s.Get("Administration/department/add.aspx");
        // The check box named by flag is posted as on, and Category and Department fill the new
        // department form.
        s.Post(new Dictionary<string, string> { { "Category", "Library" }, { "Department", department }, { flag, "on" } }, "Submit");
        // Selecting the new department makes it current for the returned session.
        s.Get(IC + "frame/banner.aspx?a=Library&b=" + department);
        return s;
    }

    // A user without the super right (passwords apply) who may read, post and modify in Library.
    static Site Clerk(string department)
    {
        string name = Site.Unique("clerk");
        Site.Scalar("insert into VM_User(Username, [Password], [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', 'Library/*', 'Library/*', 'Library/*', '-', '')");
        Site c = Site.SignedIn(name, "pw");
        c.Get(IC + "frame/banner.aspx?a=Library&b=" + department);
        return c;
    }

    [Fact]
    public void DirectoryWalksKeywordsDownToTheList()
    {
        Site s = Site.InDepartment("Library", "Shelves");
        string top = Site.Unique("Maps"), title = Site.Unique("atlas");
        // The keyword's first word becomes the top directory entry and Roads sits below it.
        Doc("Library Shelves", title, top + " Roads");
        s.Get(IC + "search/dir1.aspx");
        s.Post(null, null, Target(s, top));
        s.Post(null, null, Target(s, "Roads"));
        // Following top and then Roads ends on the list page filtered by the keyword.
        Assert.Contains("search1.aspx?Keyword=" + top, s.Url.ToString());
        Assert.Contains(title, s.Text);
        s.Get(IC + "search/dir1.aspx");
        // Go with a typed prefix lists the full keyword that matches it.
        s.Post(new Dictionary<string, string> { { "edit", top } }, "Go");
        Assert.Contains(top + " Roads", s.Text);
    }

    [Fact]
    public void TreeMenuNestsKeywordsUnderTheirOwnRootAndQuotesThem()
    {
        string dep = Site.Unique("Tree");
        Site s = Site.InDepartment("Library", dep);
        // The doubled quote is SQL escaping, so the stored keyword is O'Brien.
        foreach (string k in new[] { "Maps", "O''Brien", "Maps Roads" }) Doc("Library " + dep, Site.Unique("d"), k);
        s.Get(IC + "frame/treemenu.aspx");
        Assert.Contains("E01=insFld(E00, gFld('Roads'", s.Body);
        // The apostrophe must not appear bare inside the quoted JavaScript string.
        Assert.DoesNotContain("'O'Brien'", s.Body);
    }

    [Fact]
    public void DirectoryPagesKeepTheKeywordsFoundByGo()
    {
        string dep = Site.Unique("Index");
        Site s = Site.InDepartment("Library", dep);
        // 70 Kw and 70 Other keywords give enough entries for a second page.
        for (int i = 0; i < 70; i++) { Doc("Library " + dep, Site.Unique("k") + i, "Kw" + i); Doc("Library " + dep, Site.Unique("o") + i, "Other" + i); }
        s.Get(IC + "search/dir1.aspx");
        s.Post(new Dictionary<string, string> { { "edit", "Kw" } }, "Go");
        Assert.Contains("Keywords: 70", s.Text);
        // Paging after Go keeps the Kw filter: the count stays 70 and no Other keyword appears.
        s.Post(null, null, Target(s, "2"));
        Assert.Contains("Keywords: 70", s.Text);
        Assert.DoesNotContain("Other", s.Text);
        // 61 keywords under Deep Mid test the same paging one level deeper in the directory.
        for (int i = 0; i < 61; i++) Doc("Library " + dep, Site.Unique("d") + i, "Deep Mid K" + i);
        s.Get(IC + "search/dir1.aspx");
        s.Post(null, null, Target(s, "Deep"));
        s.Post(null, null, Target(s, "Mid"));
        s.Post(null, null, Target(s, "2"));
        Assert.Contains("Keywords: 61", s.Text);
    }

    [Fact]
    public void ADepartmentNameHoldingTheSeparatorIsNotEntered()
    {
        string dep = Site.Unique("Stacks");
        // Both departments exist, so only the semicolon in the name can stop the choice.
        Site.InDepartment("Library", "R;" + dep);
        Site s = Site.InDepartment("Library", dep);
        string title = Site.Unique("book");
        Doc("Library " + dep, title, "");
        // The choice of R;dep is not taken, so the session stays in dep and lists its document.
        s.Get(IC + "frame/banner.aspx?a=Library&b=" + Uri.EscapeDataString("R;" + dep));
        s.Get(IC + "search/search1.aspx");
        Assert.Contains(title, s.Text);
    }

    [Fact]
    public void ListPagesSearchesAndOpensByPluginLinkOrText()
    {
        Site s = Site.InDepartment("Library", "Catalogue");
        // 21 fillers make a second page, so the later Go is sent from page 2.
        for (int i = 0; i < 21; i++) Doc("Library Catalogue", Site.Unique("filler") + i, "");
        // Insert or replace keeps plugin 9413 mapped to open1.aspx however often the test runs.
        Site.Scalar("insert or replace into VM_Plugin(ID, Path) values (9413, 'applications/InformationCenter/search/open1.aspx')");
        string plugged = Site.Unique("plugged"), linked = Site.Unique("linked"), plain = Site.Unique("plain");
        int p = Doc("Library Catalogue", plugged, "", ", PID", ", 9413");
        int l = Doc("Library Catalogue", linked, "", ", Link", ", 'applications/InformationCenter/search/dir1.aspx'");
        int t = Doc("Library Catalogue", plain, "");
        s.Get(IC + "search/search1.aspx");
        s.Post(null, null, Target(s, "2"));
        // The title filter applied from page 2 still finds the one document.
        s.Post(new Dictionary<string, string> { { "Title", plugged } }, "Go");
        Assert.Contains("Documents: 1", s.Text);
        s.Click(p.ToString(), plugged);
        // A document with a plugin PID opens at that plugin's path with its ID.
        Assert.EndsWith("search/open1.aspx?ID=" + p, s.Url.ToString());
        s.Get(IC + "search/search1.aspx");
        s.Post(new Dictionary<string, string> { { "Title", linked } }, "Go");
        s.Click(l.ToString(), linked);
        // A document with a Link opens at that link with its ID.
        Assert.EndsWith("search/dir1.aspx?ID=" + l, s.Url.ToString());
        s.Get(IC + "search/search1.aspx");
        s.Post(new Dictionary<string, string> { { "Title", plain } }, "Go");
        s.Click(t.ToString(), plain);
        Assert.Contains("text of " + plain, s.Body);
        // A plain document shows its text, and opening it raises Visit from 0 to 1.
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select Visit from [Library Catalogue] where ID=" + t)));
    }

    [Fact]
    public void ViewShowsTheDocumentOnlyWithItsViewPassword()
    {
        Site.InDepartment("Library", "Reading");
        // The view password is stored HTML-encoded; the raw password is v&1.
        int id = Doc("Library Reading", Site.Unique("memo"), "", ", PWView", ", 'v&amp;1'");
        Site c = Clerk("Reading");
        c.Get(IC + "search/open1.aspx?ID=" + id + "&PW=v");
        Assert.DoesNotContain("text of memo", c.Body);
        // %26 is the URL encoding of &, so this PW is the full v&1 and the text shows, while v
        // alone does not.
        c.Get(IC + "search/open1.aspx?ID=" + id + "&PW=v%261");
        Assert.Contains("text of memo", c.Body);
    }

    [Fact]
    public void AddFilesADocumentWithPasswordsAndAForumTopicNeedsThePostRight()
    {
        // The not exists guard adds the plug only once across runs.
        Site.Scalar("insert into VM_Plug(Name, Category, Link) select 'Library list', 'Library', 'applications/InformationCenter/search/search1.aspx' where not exists (select * from VM_Plug where Name='Library list')");
        Site s = Department("Intake", "Individual");
        string title = Site.Unique("report");
        s.Get(IC + "add/add1.aspx");
        // Choosing the category posts back, which fills the plug list; choosing the plug then
        // fills Link.
        s.Post(new Dictionary<string, string> { { "category", "Library" } }, null, "category");
        s.Post(new Dictionary<string, string> { { "plug", "Library list" } }, null, "plug");
        Assert.Equal("applications/InformationCenter/search/search1.aspx", s.Fields()["Link"]);
        s.Post(new Dictionary<string, string> { { "Title", title }, { "DirectoryTree", "Reports" }, { "Information", "a & b" }, { "PWV", "x\"y" } }, "Add");
        Assert.Contains("Successfully added.", s.Text);
        // Information and the view password are stored HTML-encoded, so a & b and x"y are found as
        // their encoded forms.
        Assert.Equal("x&quot;y", Site.Scalar("select PWView from [Library Intake] where Title='" + title + "' and Keyword='Reports' and Information='a &amp; b'"));
        // Posting the same form again is refused because the title exists.
        s.Post(null, "Add");
        Assert.Contains("The title is existed", s.Text);

        Site g = Site.SignedIn("guest", "guest");
        g.Get(IC + "frame/banner.aspx?a=Library&b=Intake");
        g.Get(IC + "add/add2.aspx");
        // The guest is sent to error.htm instead of the topic form.
        Assert.EndsWith("add/error.htm", g.Url.ToString());

        // A poster whose open form is sent after moving to a department where they may only read.
        string other = Site.Unique("Annex"), name = Site.Unique("poster");
        Department(other, "Forum");
        // The poster may post only in Intake.
        Site.Scalar("insert into VM_User(Username, [Password], [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', 'Library/*', 'Library/Intake', '-', '-', '')");
        Site c = Site.SignedIn(name, "pw");
        c.Get(IC + "frame/banner.aspx?a=Library&b=Intake");
        c.Get(IC + "add/add2.aspx");
        string form = c.Body; Uri at = c.Url;
        c.Get(IC + "frame/banner.aspx?a=Library&b=" + other);
        // The saved Intake form is restored, so it is sent while the session's current department
        // is the other one.
        c.Body = form; c.Url = at;
        c.Post(new Dictionary<string, string> { { "Title", "late" }, { "PenName", "Al" }, { "Information", "x" } }, "Submit");
        // Nothing is filed in the other department, so the post right is checked at submit time
        // against the current department.
        Assert.Equal(0L, Site.Scalar("select count(*) from [Library " + other + "]"));
    }

    [Fact]
    public void ModifySavesChangesACopyAndDeletes()
    {
        Site s = Site.InDepartment("Library", "Desk");
        string title = Site.Unique("draft");
        int id = Doc("Library Desk", title, "Drafts");
        s.Get(IC + "search/search1.aspx");
        s.Click(id.ToString(), "Modify");
        Assert.Equal(title, s.Fields()["Title"]);
        // Modify writes the new Information into the same row.
        s.Post(new Dictionary<string, string> { { "Information", "second text" } }, "Modify");
        Assert.Equal("second text", Site.Scalar("select Information from [Library Desk] where ID=" + id));
        // Add from the modify page saves a copy under the new title and leaves the original row.
        s.Post(new Dictionary<string, string> { { "Title", title + "b" } }, "Add");
        Assert.Equal(1L, Site.Scalar("select count(*) from [Library Desk] where Title='" + title + "b'"));
        s.Post(null, "Delete");
        Assert.Contains("_del=1", s.Body);
        // After Delete the page carries _del=1 and the row titled with the b suffix is gone.
        Assert.Equal(0L, Site.Scalar("select count(*) from [Library Desk] where Title='" + title + "b'"));
    }

    [Fact]
    public void PasswordPromptTakesPasswordsWithMarkupCharacters()
    {
        Site.InDepartment("Library", "Vault");
        string title = Site.Unique("ledger");
        // The edit password is stored encoded; the raw value typed at the prompt is e&"<2>.
        int id = Doc("Library Vault", title, "", ", PWEdit", ", 'e&amp;&quot;&lt;2&gt;'");
        Site c = Clerk("Vault");
        c.Get(IC + "search/search1.aspx");
        c.Click(id.ToString(), "Modify");
        c.Post(new Dictionary<string, string> { { "PW", "e&\"<2>" } }, "Submit");
        // The correct password leads on to the modify page for that ID.
        Assert.Contains("search/modify.aspx?ID=" + id, c.Url.ToString());
        Assert.Equal(title, c.Fields()["Title"]);
        c.Get(IC + "search/search1.aspx");
        c.Click(id.ToString(), "Delete");
        // A prefix of the password is refused and the row stays.
        c.Post(new Dictionary<string, string> { { "PW", "e&\"" } }, "Submit");
        Assert.Contains("Wrong password.", c.Text);
        c.Post(new Dictionary<string, string> { { "PW", "e&\"<2>" } }, "Submit");
        Assert.Equal(0L, Site.Scalar("select count(*) from [Library Vault] where ID=" + id));
    }

    [Fact]
    public void ForumTopicTakesAReply()
    {
        Site s = Department("Forum", "Forum");
        s.Get(IC + "add/add2.aspx");
        string title = Site.Unique("topic");
        s.Post(new Dictionary<string, string> { { "Title", title }, { "PenName", "Al" }, { "Information", "Who comes?" } }, "Submit");
        s.Get(IC + "search/search2.aspx");
        int id = Convert.ToInt32(Site.Scalar("select ID from [Library Forum] where Title='" + title + "'"));
        s.Click(id.ToString(), title);
        // Reply on the topic page opens the reply form that the next Post submits.
        s.Post(null, "Reply");
        s.Post(new Dictionary<string, string> { { "PenName", "Bo" }, { "Information", "Me too" } }, "Submit");
        Assert.Contains("Your reply is added.", s.Text);
        // The reply raises the topic's Reply count from 0 to 1 and is appended to its Information.
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select Reply from [Library Forum] where ID=" + id)));
        Assert.Contains("Me too", (string)Site.Scalar("select Information from [Library Forum] where ID=" + id));
    }
}
