/*
 * Exercises the administration pages: sign-in and sign-out, users, the login log, departments and
 * plug-in links, mostly through Site.SignedIn and form posts. Each test makes its names with
 * Site.Unique and checks both page text and the VM_User, VM_Plug and VM_Department tables or
 * SQLite's sqlite_master. The grids are sorted and paged, so a row added by another test between a
 * page load and its postback could shift which row an Edit, Modify or Delete click hits; hence the
 * collection that runs these alone. The last test pads tables to a whole number of grid pages and
 * needs the counts to stay put while it runs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// 026_VmAdministration's pages in the running site. The user and department grids are bound in
// sort order, and other tests add users and departments, so a row could move between a page and its
// postback: these run alone.
[CollectionDefinition("Administration", DisableParallelization = true)] public class AdministrationCollection { }

[Collection("Administration")]
public class AdministrationTests
{
    [Fact]
    public void SignInAndOut()
    {
        Site s = new Site();
        s.Get("logging/Login.aspx");
        s.Post(Site.Form("Username", "Administrator", "Password", "wrong"), "LoginButton");
        Assert.Contains("Invalid username or password.", s.Text);
        // The lower-case name with the right password succeeds, so usernames are matched without
        // regard to case.
        s.Post(Site.Form("Username", "administrator", "Password", "admin"), "LoginButton");
        Assert.EndsWith("/applications/InformationCenter/Default.aspx", s.Url.AbsolutePath);
        s.Get(Site.Root + "Administration/default.aspx");
        Assert.Contains("Departments", s.Text);
        // After a department is chosen through the banner, the admin page asks for the password
        // again before it opens.
        s.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Office&b=General");
        s.Get(Site.Root + "Administration/default.aspx");
        s.Post(Site.Form("Password", "admin"), "LoginButton");
        Assert.EndsWith("/Administration/default.aspx", s.Url.AbsolutePath);
        Assert.Contains("Departments", s.Text);
        // Logout ends at the static index page, and the admin page then sends the browser back to
        // Login.aspx.
        s.Get(Site.Root + "logging/Logout.aspx");
        Assert.EndsWith("/vm/index.htm", s.Url.AbsolutePath);
        s.Get(Site.Root + "Administration/default.aspx");
        Assert.Contains("Login.aspx", s.Url.AbsolutePath);

        Site guest = new Site();
        // user=guest signs in with no password; guest is then sent to login for the admin page,
        // with Administrator filled in.
        guest.Get("logging/Login.aspx?user=guest");
        Assert.EndsWith("/applications/InformationCenter/Default.aspx", guest.Url.AbsolutePath);
        guest.Get(Site.Root + "Administration/default.aspx");
        Assert.Contains("Login.aspx", guest.Url.AbsolutePath);
        Assert.Contains("value=\"Administrator\"", guest.Body);
    }

    [Fact]
    public void UsersAreAddedEditedModifiedAndDeleted()
    {
        string name = Site.Unique("user");
        Site s = Site.SignedIn();
        s.Get("Administration/user/add.aspx");
        s.Post(Site.Form("UserInfo", "A tester", "Username", name, "Password", "pw1", "Read", "*", "Post", "-"), "Submit");
        Assert.Contains("Sucseessfull", s.Text);
        // Posting the upper-cased name again is refused, so usernames are unique regardless of
        // case.
        s.Post(Site.Form("Username", name.ToUpper()), "Submit");
        Assert.Contains("existed.", s.Text);

        s.Get("user.aspx");
        s.Click(name, "Edit");
        var boxes = new List<string>();
        // The edit row's text boxes are the fields named grid$...; in field order the first is
        // checked as the password and the third as Post.
        foreach (string k in s.Fields().Keys) if (k.StartsWith("grid$")) boxes.Add(k);
        s.Click(name, "Update", Site.Form(boxes[0], "pw2", boxes[1], "Office/*", boxes[2], "Office/General"));
        Assert.Equal("Office/General", Site.Scalar("select Post from VM_User where Username='" + name + "'"));
        Assert.Equal("pw2", Site.Scalar("select Password from VM_User where Username='" + name + "'"));

        s.Click(name, "Modify");
        // guest already exists, so renaming to it is refused; the next post renames to name + "b".
        s.Post(Site.Form("Username", "guest"), "Submit");
        Assert.Contains("The user is existed in the database.", s.Text);
        s.Post(Site.Form("Username", name + "b", "UserInfo", "Renamed"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);

        s.Get("user.aspx");
        // Deleting Administrator is refused and its row stays.
        s.Click("Administrator", "Delete");
        Assert.Contains("Administrator", s.Text);
        s.Click(name + "b", "Delete");
        Assert.DoesNotContain(name, s.Text);
    }

    [Fact]
    public void LoginLogListsSignIns()
    {
        Site s = Site.SignedIn();
        s.Get("Administration/logging/left.aspx");
        s.Post(Site.Form("R1", "Today", "Username", "Administrator"), "Go");
        Assert.Contains("Administrator 127.0.0.1", s.Text);
        // Login must follow the address in the text, tying it to that entry.
        Assert.Contains("Login", s.Text.Substring(s.Text.IndexOf("127.0.0.1")));
    }

    [Fact]
    public void DepartmentTablesFollowTheirRows()
    {
        // The leading 0 sorts this category ahead of names that start with letters.
        string cat = Site.Unique("0cat");
        Site s = Site.SignedIn();
        s.Get("Administration/department/add.aspx");
        s.Post(Site.Form("Category", cat, "Department", "Docs"), "Submit");
        Assert.Contains("Successfully added.", s.Text);
        // Resending the same form unchanged trips the duplicate check.
        s.Post(null, "Submit");
        Assert.Contains("The department is existed in the database.", s.Text);
        s.Post(Site.Form("Category", cat, "Department", "Talk", "Forum", "on"), "Submit");
        Assert.Equal(1L, Site.Scalar("select count(*) from pragma_table_info('" + cat + " Talk') where name='Reply'"));
        // A row written straight into Docs must survive the rename below.
        Site.Scalar("insert into [" + cat + " Docs](Title, DT1) values ('kept', '2024-01-01')");

        s.Get("department.aspx");
        s.Click("Docs", "Modify");
        // Talk already exists in this category, so the rename is refused.
        s.Post(Site.Form("Department", "Talk"), "Submit");
        Assert.Contains("The department is existed in the database.", s.Text);
        s.Post(Site.Form("Department", "Papers"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);
        // The rename moves the table: its row is now in [cat Papers] and [cat Docs] is gone.
        Assert.Equal("kept", Site.Scalar("select Title from [" + cat + " Papers]"));
        Assert.Equal(0L, Site.Scalar("select count(*) from sqlite_master where name='" + cat + " Docs'"));

        s.Get("department.aspx");
        s.Click("Papers", "Delete");
        s.Click("Talk", "Delete");
        Assert.DoesNotContain(cat, s.Text);
        // Deleting both departments drops their tables too.
        Assert.Equal(0L, Site.Scalar("select count(*) from sqlite_master where name like '" + cat + "%'"));
    }

    [Fact]
    public void PlugLinksAreAddedModifiedAndDeleted()
    {
        string name = Site.Unique("0plug");
        Site s = Site.SignedIn();
        s.Get("Administration/plug/add.aspx");
        // The same name is refused on a second save, then name + "b" is added so the modify step
        // below has a name to clash with.
        s.Post(Site.Form("Category", "Tools", "Name", name, "Link", "tools.htm"), "Submit");
        Assert.Contains("Successfully to add the new plug-in.", s.Text);
        s.Post(null, "Submit");
        Assert.Contains("existed.", s.Text);
        s.Post(Site.Form("Name", name + "b"), "Submit");

        s.Get("grid.aspx");
        s.Click(name, "Modify");
        s.Post(Site.Form("Name", name + "b"), "Submit");
        Assert.Contains("The plug-in group is existed.", s.Text);
        s.Post(Site.Form("Name", name + "c", "Link", "other.htm"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);

        s.Get("grid.aspx");
        // The modified row shows its new name and link.
        Assert.Contains(name + "c other.htm", s.Text);
        s.Click(name + "c", "Delete");
        s.Click(name + "b", "Delete");
        Assert.DoesNotContain(name, s.Text);
    }

    // Deleting the one row on the last page of a paged grid (20 rows a page) shows the page before.
    [Fact]
    public void DeletingTheLastPagesOnlyRowShowsThePageBefore()
    {
        // filler sorts before name (yyyy before zzzz), so the name row lands last in each grid.
        string name = Site.Unique("zzzz"), filler = name.Replace("zzzz", "yyyy");
        // Adds filler rows until the count is a multiple of 20, for example 37 becomes 40; the
        // name row added next then sits alone on a new last page, 41 rows meaning page 3 holds
        // one.
        do Site.Scalar("insert into VM_Plug(Name, Category, Link) values ('" + filler + "', 'Tools', 'x.htm')");
        while ((long)Site.Scalar("select count(*) from VM_Plug") % 20 != 0);
        do Site.Scalar("insert into VM_Department(Category, Department) values ('" + filler + "', 'D')");
        while ((long)Site.Scalar("select count(*) from VM_Department") % 20 != 0);
        Site.Scalar("insert into VM_Plug(Name, Category, Link) values ('" + name + "', 'Tools', 'x.htm')");
        Site.Scalar("insert into VM_Department(Category, Department) values ('" + name + "', 'Last')");
        // A table for the department row, as departments added through the page have one.
        Site.Scalar("create table [" + name + " Last](ID INT)");
        Site s = Site.SignedIn();
        foreach (string page in new[] { "Administration/plug/grid.aspx", "Administration/department/department.aspx" })
        {
            s.Get(Site.Root + page);
            // Keeps posting the '>' pager link until none is left, which leaves the grid on its
            // last page.
            for (Match m; (m = Regex.Match(System.Net.WebUtility.HtmlDecode(s.Body), "__doPostBack\\('([^']*)',''\\)\">></a>")).Success; ) s.Post(null, null, m.Groups[1].Value);
            s.Click(name, "Delete");
            // After the delete the grid shows the page before, filled with filler rows, and no
            // name row.
            Assert.Contains(filler, s.Text);
            Assert.DoesNotContain(name + " ", s.Text);
        }
        // Removes the filler rows so other tests see the counts as before.
        Site.Scalar("delete from VM_Plug where Name='" + filler + "'");
        Site.Scalar("delete from VM_Department where Category='" + filler + "'");
    }
}
