/*
 * Drives the course parameter pages through an HTTP session and checks their effect by querying
 * the department table directly with Site.Scalar. Each test first fills the table, either inline
 * or through Library, which stores in the dep field the department it created. Id then turns a
 * title in that department into the row ID that the page URLs need. The form values posted to the
 * add page are traced to tags in the stored Information text, to the overview rows and to the list
 * of tests that name a set.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

// 017_VmParametersLibrary: course parameter sets for the driving tests, each test in a department
// of its own.
public class ParametersLibraryTests
{
    static readonly string P = Site.Root + "applications/ParametersLibrary/";
    /// <summary>
    /// The department made by Library or by the first test, which later Id calls and table queries
    /// read; xUnit builds a new instance for each test, so tests never share it.
    /// </summary>
    string dep;

    /// <summary>
    /// Concatenating with "" turns a missing row's null result into an empty string instead of
    /// throwing; the title goes into the SQL unescaped, so it must not contain a quote.
    /// </summary>
    string Id(string d, string title) { return "" + Site.Scalar("select ID from [Lib " + d + "] where Title='" + title + "'"); }

    // Course A (Left, view password v1) and Course B (Right).
    Site Library()
    {
        dep = Site.Unique("Pl");
        Site s = Site.InDepartment("Lib", dep);
        s.Get(P + "main.add.aspx");
        // Course A fills every field, so each of its values can be traced to its own tag or column
        // later.
        s.Post(Site.Form("Title", "Course A", "Chicane", "3", "Straight", "400", "TotalTime", "120", "Truck", "2", "Seed", "7", "Drive", "Left", "OtherInfo", "wet", "PWV", "v1"), "Add");
        // The add page is fetched again so the second Post is sent from a fresh add form instead
        // of the result page of the first.
        s.Get(P + "main.add.aspx");
        // Course B leaves Straight, TotalTime, Truck and Seed blank; the overview shows them as 0.
        s.Post(Site.Form("Title", "Course B", "Chicane", "1", "Drive", "Right"), "Add");
        return s;
    }

    [Fact]
    public void ParameterSets()
    {
        Site s = Site.InDepartment("Lib", dep = Site.Unique("Pl"));
        s.Get(P + "main.add.aspx");
        // A new add form offers 0 as the seed before anything is typed.
        Assert.Equal("0", s.Fields()["Seed"]);
        s.Post(Site.Form("Title", "Course A", "Chicane", "3", "Straight", "400", "TotalTime", "120", "Truck", "2", "Seed", "7", "Drive", "Left", "OtherInfo", "wet", "PWV", "v1"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // Information is stored HTML-encoded, so it is decoded before the tags are searched; the
        // row is picked by PID 101000 because the department holds only this one set.
        string info = WebUtility.HtmlDecode("" + Site.Scalar("select Information from [Lib " + dep + "] where PID=101000"));
        // Each posted value lands in its own tag, for example Chicane 3 as C_E and Seed 7 as S_D.
        foreach (string x in new[] { "<C_E>3</C_E>", "<S_T>400</S_T>", "<T_T>120</T_T>", "<T_K>2</T_K>", "<S_D>7</S_D>", "<O_I>wet</O_I>", "<D_E>Left</D_E>" }) Assert.Contains(x, info);
        s.Get(P + "main.add.aspx");
        // A title differing from Course A only in case is refused, so the duplicate check ignores
        // case.
        s.Post(Site.Form("Title", "course a"), "Add");
        Assert.Contains("The title is existed in the database.", s.Text);

        string a = Id(dep, "Course A");
        s.Get(P + "main.aspx?ID=" + a);
        Assert.Equal("Left", s.Fields()["Drive"]);
        Assert.Equal("400", s.Fields()["Straight"]);
        s.Get(P + "main.modify.aspx?ID=" + a);
        Assert.Equal("Left", s.Fields()["Drive"]);
        // Only Seed and Drive are changed; the other fields keep what the modify form loaded.
        s.Post(Site.Form("Seed", "9", "Drive", "Right"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        info = WebUtility.HtmlDecode("" + Site.Scalar("select Information from [Lib " + dep + "] where ID=" + a));
        Assert.Contains("<S_D>9</S_D>", info);
        Assert.Contains("<D_E>Right</D_E>", info);
        // The view password posted at add time survives a modify that never sent it.
        Assert.Equal("v1", Site.Scalar("select PWView from [Lib " + dep + "] where ID=" + a));
    }

    [Fact]
    public void Overview()
    {
        Site s = Library();
        s.Get(P + "overview_data.aspx");
        Assert.Contains("Total 2 ", s.Text);
        // Columns run ID, Title, Chicane, Straight, TotalTime, Seed, Truck, Drive, OtherInfo, so
        // Course A reads 3 400 120 7 2 (seed before truck), and Course B's blanks show as 1 0 0 0
        // 0.
        Assert.Contains(Id(dep, "Course A") + " Course A 3 400 120 7 2 Left wet View Edit " + Id(dep, "Course B") + " Course B 1 0 0 0 0 Right", s.Text);
        // The keyword filter narrows the total from 2 to 1 and drops Course A from the list.
        s.Post(Site.Form("Keyword", "Course B"), "Go");
        Assert.Contains("Total 1 ", s.Text);
        Assert.DoesNotContain("Course A", s.Text);
    }

    // Tests of 010 (PID 100800) carrying D_R_P = the set's ID, in the tables of list 101052.
    [Fact]
    public void TestsThatUsedASet()
    {
        Site s = Library();
        // A second department gives a row outside dep that still names Course A.
        string a = Id(dep, "Course A"), b = Id(dep, "Course B"), other = dep + "o";
        Site.InDepartment("Lib", other);
        // Two rows name Course A, one in each department, and one in dep names Course B;
        // Information is encoded the way the pages store it.
        foreach (var r in new[] { new[] { dep, "Here", a }, new[] { dep, "Not this", b }, new[] { other, "There", a } })
            Site.Scalar("insert into [Lib " + r[0] + "] (PID, [DateTime], Author, Title, Information, PWView, PWEdit, [Group]) values (100800, datetime('now'), 'Administrator', '"
                + r[1] + "', '" + WebUtility.HtmlEncode("<root><D_R_P>" + r[2] + "</D_R_P></root>") + "', '', '', '')");
        s.Get(P + "departments.aspx");
        // The department list is one Category/Department per line; both are listed so the search
        // spans them.
        s.Post(Site.Form("Information", "Lib/" + dep + "\nLib/" + other), "Modify");
        s.Get(P + "main.aspx?ID=" + a);
        s.Post(null, "AllRelated");
        // The count 2 is Here plus There, found across both tables; the Course B row is left out.
        Assert.Contains("Tests with Course A : 2", s.Text);
        Assert.Contains("Here", s.Text);
        Assert.Contains("There", s.Text);
        Assert.DoesNotContain("Not this", s.Text);
        // The View link of a found test opens the DrivingTest page for it.
        s.Click(Id(other, "There"), "View");
        Assert.EndsWith("applications/DrivingTest/limited1.aspx", s.Url.AbsolutePath);
        Assert.Equal("There", s.Fields()["Title"]);

        string name = Site.Unique("clerk");
        // The user may read, post and modify everywhere but has no Limited1 right and no super
        // right.
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '-', '*', '*', '*', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Lib&b=" + dep);
        // The same DrivingTest URL the administrator reached is refused to this user, and the
        // Title field stays empty.
        u.Get(s.Url.ToString());
        Assert.Contains("No 'Limited 1' permission to access.", u.Text);
        Assert.Equal("", u.Fields()["Title"]);
    }
}
