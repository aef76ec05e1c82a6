/*
 * Exercises the patient register pages in a fresh Clinic department and checks the stored rows
 * with direct SQL. Register sets up two groups and two patients through the forms, and hands back
 * the department name through its out parameter; Id maps a title to the row ID for page URLs. Put
 * writes raw rows naming a patient ID, so the related-records page can be tested across two
 * departments.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

// 018_VmPatientInformation: the patient register, each test in a department of its own.
public class PatientInformationTests
{
    /// <summary>
    /// Without Site.Root this path is relative; the Gets that follow with bare page names rely on
    /// resolving against the page last fetched.
    /// </summary>
    const string P = "applications/PatientInformation/Data_Basic/";

    // A department with the groups Adult and Child and the patients 1001 John Smith (Adult) and 1002 Amy Brown (Child).
    static Site Register(out string dep)
    {
        dep = Site.Unique("P");
        Site s = Site.InDepartment("Clinic", dep);
        s.Get(P + "grouplist.aspx");
        // Groups are entered one per line.
        s.Post(Site.Form("Information", "Adult\nChild"), "Modify");
        s.Get("main.add.aspx");
        s.Post(Site.Form("Title", "Smith", "PatientID", "1001", "Surname", "Smith", "Givennames", "John", "Group", "Adult", "Address", "1 Bay Rd"), "Add");
        s.Get("main.add.aspx");
        // Brown is given no patient ID; the register stores 1002, the number after Smith's 1001,
        // and maps Sex sex2 to Female.
        s.Post(Site.Form("Title", "Brown", "Surname", "Brown", "Givennames", "Amy", "Sex", "sex2", "Group", "Child"), "Add");
        return s;
    }

    static string Id(string dep, string title) { return Site.Scalar("select ID from [Clinic " + dep + "] where Title='" + title + "'").ToString(); }

    [Fact]
    public void PatientRegister()
    {
        Site s = Register(out string dep);
        // The raw column is still HTML-encoded, which is why the checks search for &gt; rather
        // than >.
        string info = (string)Site.Scalar("select Information from [Clinic " + dep + "] where Title='Brown'");
        foreach (string t in new[] { "P_I_C&gt;1002", "S_X&gt;Female", "G_P&gt;Child" }) Assert.Contains(t, info);
        s.Get(Site.Root + P + "main.add.aspx");
        // A second patient with ID 1001 is refused even under another title.
        s.Post(Site.Form("Title", "Other", "PatientID", "1001"), "Add");
        Assert.Contains("The patient ID is existed in the database.", s.Text);
        s.Get("main.aspx?ID=" + Id(dep, "Smith"));
        // Smith was added with no Sex and is shown as Male.
        Assert.Equal("Male", s.Fields()["Sex"]);
        Assert.Equal("Adult", s.Fields()["Group"]);

        string name = Site.Unique("nurse");
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '-', '*', '*', '*', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        // TB names the table for this request; the user lacks Limited 1 and lands on
        // limited1.aspx.
        u.Get(Site.Root + P + "main.aspx?TB=Clinic " + dep + "&ID=" + Id(dep, "Smith"));
        Assert.EndsWith(P + "limited1.aspx", u.Url.AbsolutePath);
        Assert.Contains("No 'Limited 1' permission to access.", u.Text);
        s.Get(Site.Root + P + "main.aspx?TB=Clinic " + dep + "&ID=" + Id(dep, "Smith"));
        Assert.Equal("Smith", s.Fields()["Surname"]);
    }

    [Fact]
    public void PatientOverviews()
    {
        Site s = Register(out string dep);
        s.Get(Site.Root + P + "overview_address.aspx");
        Assert.Contains("2 patients", s.Text);
        // The third argument is the postback target, so choosing Child in GroupList refreshes the
        // page without a button.
        s.Post(Site.Form("GroupList", "Child"), null, "GroupList");
        Assert.Contains("1 patients", s.Text);
        Assert.Contains("Amy Brown", s.Text);
        // With the group cleared, the keyword Bay matches only Smith's address 1 Bay Rd.
        s.Post(Site.Form("Group", "", "Keyword", "Bay"), "Go");
        Assert.Contains("1001", s.Text);
        Assert.DoesNotContain("Amy Brown", s.Text);
        s.Get("overview_basicinformation.aspx");
        Assert.Contains("John Smith Male Adult", s.Text);
    }

    /// <summary>
    /// Writes a row with the given PID whose encoded Information names one patient ID; title and
    /// patient go into the SQL unescaped.
    /// </summary>
    static void Put(string dep, int pid, string title, string patient)
    {
        Site.Scalar("insert into [Clinic " + dep + "](PID, Title, Information) values (" + pid + ", '" + title + "', '" + WebUtility.HtmlEncode("<root><P_I_C>" + patient + "</P_I_C></root>") + "')");
    }

    [Fact]
    public void EverythingFiledAgainstAPatient()
    {
        Site s = Register(out string dep);
        string other = Site.Unique("Q");
        Site.InDepartment("Clinic", other);
        // Of the four rows, those with PID 500 and 100800 naming 1001 make up the count of 2; the
        // PID 7 row and Amy's row are left out.
        Put(dep, 500, "Scored John", "1001");
        Put(other, 100800, "Test John", "1001");
        Put(other, 500, "Scored Amy", "1002");
        Put(other, 7, "Note John", "1001");
        s.Get(Site.Root + P + "tables.aspx");
        // Listing both tables makes the related search cover rows in the other department too.
        s.Post(Site.Form("Information", "Clinic/" + dep + "\nClinic/" + other), "Modify");
        s.Get("main.aspx?ID=" + Id(dep, "Smith"));
        s.Post(null, "AllRelated");
        Assert.Contains("John Smith : 2", s.Text);
        Assert.Contains("Scored John", s.Text);
        Assert.Contains("Test John", s.Text);
        s.Click(Id(dep, "Scored John"), "View");
        // Viewing a PID 500 row opens the ScoringInformation page.
        Assert.EndsWith("applications/ScoringInformation/limited1.aspx", s.Url.AbsolutePath);
    }
}
