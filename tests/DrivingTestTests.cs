/*
 * Checks the driving-test pages against a department whose options point patients, staff and
 * parameter sets back at itself, so one table holds every kind of record. Clinic sets the dep and
 * t fields, posts the options and the simulator list, and inserts the lookup records through Row.
 * Row, Id and Info all use t, so Clinic must run first. AddTest builds a complete test by linking
 * a patient, a parameter set and a staff member through the Go1–Go3 pickers. Hand-offs are checked
 * by reading the text files the site writes into Folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

// 010_VmDrivingTest: driving-simulator test records, each test in a department of its own whose
// settings name itself for patients, staff and parameter sets. Patients (018's records) and staff
// (no module here) are inserted into the department table in the shape their modules write.
public class DrivingTestTests
{
    static readonly string D = Site.Root + "applications/DrivingTest/";
    /// <summary>
    /// Climbs from the test binaries' base directory to the site's simulator folder, which the
    /// options name as Directory "simulator".
    /// </summary>
    static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory + "/../../../../site/simulator/";
    string dep, t;

    /// <summary>
    /// Tags come in name/value pairs wrapped in a root element, and the XML is stored HTML-encoded.
    /// HtmlEncode turns ' into &amp;#39;, which is replaced by '' so the SQL literal keeps one
    /// quote. For example, O'5 is written as O''5 and stored as O'5. An odd number of tags throws
    /// on tags[i + 1].
    /// </summary>
    string Row(int pid, string title, params string[] tags)
    {
        string x = "<root>";
        for (int i = 0; i < tags.Length; i += 2) x += "<" + tags[i] + ">" + tags[i + 1] + "</" + tags[i] + ">";
        Site.Scalar("insert into " + t + " (PID, [DateTime], Author, Title, Keyword, Link, Information, Visit, PWView, PWEdit, [Group]) values ("
            + pid + ", datetime('now'), 'Administrator', '" + title + "', '', '', '" + WebUtility.HtmlEncode(x + "</root>").Replace("&#39;", "''") + "', 0, '', '', '')");
        // The ID is read back by title, so titles must be unique in the table.
        return Id(title);
    }

    string Id(string title) { return "" + Site.Scalar("select ID from " + t + " where Title='" + title + "'"); }
    /// <summary>
    /// Decoded so assertions can use plain tags.
    /// </summary>
    string Info(string title) { return WebUtility.HtmlDecode("" + Site.Scalar("select Information from " + t + " where Title='" + title + "'")); }

    // Settings naming this department, simulators A and B (named after the department), patients
    // Smith and Jones, staff Lee and Ng, parameter sets Course A and Course B.
    Site Clinic()
    {
        dep = Site.Unique("Dr");
        t = "[Drive " + dep + "]";
        Site s = Site.InDepartment("Drive", dep);
        s.Get(D + "options.aspx");
        s.Post(Site.Form("Patient", "Drive/" + dep, "Staff", "Drive/" + dep, "Parameters", "Drive/" + dep, "Directory", "simulator"), "Submit");
        s.Get(D + "simulators.aspx");
        // Simulators are named after the department, so each test writes its own simulator files.
        s.Post(Site.Form("Information", dep + "A\n" + dep + "B"), "Modify");
        // The PIDs match the pickers that list these records: lookup1 lists patients, lookup2
        // parameter sets and lookup3 staff.
        Row(100900, "Smith", "P_I_C", "1", "D_T", "Monday, 1 June 2026", "S_N", "Smith", "G_N", "Ann", "D_B", "Friday, 3 March 1950");
        Row(100900, "Jones", "P_I_C", "2", "D_T", "Tuesday, 2 June 2026", "S_N", "Jones", "G_N", "Bob", "D_B", "Sunday, 4 April 1960");
        Row(100500, "Lee", "H_R_S", "S7", "S_N", "Lee", "G_N", "Kim");
        Row(100500, "Ng", "H_R_S", "S8", "S_N", "Ng", "G_N", "Tom");
        Row(101000, "Course A", "C_E", "3", "S_T", "400", "T_T", "120", "T_K", "2", "S_D", "7", "D_E", "Left");
        Row(101000, "Course B", "C_E", "1", "S_T", "200", "T_T", "60", "T_K", "0", "S_D", "5", "D_E", "Right");
        return s;
    }

    // A test of Smith on Course A with Ng, on simulator B.
    string AddTest(Site s, string title)
    {
        s.Get(D + "main.add.aspx");
        s.Post(Site.Form("lk_id1", Id("Smith")), "Go1");
        s.Post(Site.Form("lk_id2", Id("Course A")), "Go2");
        s.Post(Site.Form("lk_id3", Id("Ng")), "Go3");
        // The test goes to simulator depB and gets view password v1.
        s.Post(Site.Form("Title", title, "simulator", dep + "B", "PWV", "v1"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        return Id(title);
    }

    [Fact]
    public void RecordATest()
    {
        Site s = Clinic();
        s.Get(D + "main.add.aspx");
        Assert.Equal("0", s.Fields()["Chicane"]);
        s.Post(Site.Form("lk_id1", Id("Smith")), "Go1");
        Assert.Contains("Birth date Friday, 3 March 1950", s.Text);
        s.Post(Site.Form("lk_id2", Id("Course A")), "Go2");
        // Once a parameter set is linked, the course fields turn readonly. The check looks at the
        // 40 characters before the Chicane name attribute.
        Assert.Contains("readonly", s.Body.Substring(s.Body.IndexOf("name=\"Chicane\"") - 40, 40));
        Assert.Equal("Left", s.Fields()["Drive"]);
        s.Post(Site.Form("lk_id3", Id("Ng")), "Go3");
        s.Post(Site.Form("Title", "T1", "PWV", "v1"), "DefaultName1");
        // DefaultName1 builds the report link from the Directory setting and the title.
        Assert.Equal("file://simulator/T1.txt", s.Fields()["ReportLink1"]);
        s.Post(null, "Add");
        Assert.Contains("Successfully added.", s.Text);
        string info = Info("T1");
        // The record copies from its links the patient's code and full name, the set's values and
        // ID, and the staff member's code and name.
        foreach (string x in new[] { "<P_I_C>1</P_I_C>", "<N_1>Ann Smith</N_1>", "<D_B>Friday, 3 March 1950</D_B>", "<D_R_P>" + Id("Course A") + "</D_R_P>",
            "<C_E>3</C_E>", "<H_R_S>S8</H_R_S>", "<S_F>Tom Ng</S_F>", "<D_E>Left</D_E>", "<I_D_1>" + Id("Smith") + "</I_D_1>" }) Assert.Contains(x, info);

        s.Get(D + "main.aspx?ID=" + Id("T1"));
        Assert.Equal("Course A", s.Fields()["ParametersTitle"]);
        s.Post(null, "StaffDetail");
        Assert.Contains("ID=" + Id("Ng"), s.Url.Query);
        s.Get(D + "main.aspx?ID=" + Id("T1"));
        // Report2 with no second report link lands on nolink.htm.
        s.Post(null, "Report2");
        Assert.EndsWith("applications/DrivingTest/nolink.htm", s.Url.AbsolutePath);

        // Modify: unlinking the set frees the course fields; a retyped patient name drops the link;
        // the view password stays.
        s.Get(D + "main.modify.aspx?ID=" + Id("T1"));
        s.Post(null, "Clear2");
        Assert.DoesNotContain("readonly", s.Body.Substring(s.Body.IndexOf("name=\"Chicane\"") - 40, 40));
        s.Post(Site.Form("Chicane", "9", "PatientName", "Ann Smyth"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        info = Info("T1");
        Assert.Contains("<C_E>9</C_E>", info);
        // The retyped patient name leaves the patient link empty.
        Assert.Contains("<I_D_1>\n  </I_D_1>", info);
        Assert.Equal("v1", Site.Scalar("select PWView from " + t + " where Title='T1'"));
        s.Get(D + "main.aspx?ID=" + Id("T1"));
        s.Post(null, "PatientDetail");
        // Without a patient link, PatientDetail lands on noinfo.htm.
        Assert.EndsWith("/common/noinfo.htm", s.Url.AbsolutePath);
    }

    [Fact]
    public void HandATestToASimulator()
    {
        Site s = Clinic();
        string t1 = AddTest(s, "T1"), t2 = AddTest(s, "T2");
        s.Get(D + "main.aspx?ID=" + t1);
        // Select writes simulator_<name>.txt for the record's simulator, here depB, with these
        // nine lines first.
        s.Post(null, "Select");
        Assert.Contains("Handed to the simulator.", s.Text);
        string[] lines = File.ReadAllLines(Folder + "simulator_" + dep + "B.txt");
        Assert.Equal(new[] { "Test ID=" + t1, "Title=T1", "Patient ID=1", "Patient Name=Ann Smith", "Chicane=3", "Straight=400", "Total Time=120", "Number of trucks=2", "Seed=7" }, lines.Take(9));
        Assert.Contains("Drive=Left", lines);
        s.Get(D + "main.aspx?ID=" + t2);
        s.Post(Site.Form("simulator", dep + "A"), "Select");
        // PID 100853 keeps simulator,testID pairs. Handing T2 to A adds A's pair.
        Assert.Equal(dep + "B," + t1 + "," + dep + "A," + t2, Site.Scalar("select Information from " + t + " where PID=100853"));
        s.Post(Site.Form("simulator", dep + "B"), "Select");
        // Handing to B again replaces B's test ID in place.
        Assert.Equal(dep + "B," + t2 + "," + dep + "A," + t2, Site.Scalar("select Information from " + t + " where PID=100853"));
        // A name with path parts writes no file outside Folder and leaves the pairs unchanged.
        s.Post(Site.Form("simulator", "/../../" + dep), "Select");
        Assert.False(File.Exists(Folder + "../" + dep + ".txt"));
        Assert.Equal(dep + "B," + t2 + "," + dep + "A," + t2, Site.Scalar("select Information from " + t + " where PID=100853"));

        // A test of another department, reached through limited1: the title comes from that table.
        // (limited1 reads D_Y from that department's settings)
        Site o = Site.InDepartment("Drive", dep + "o");
        o.Get(D + "options.aspx");
        o.Post(Site.Form("Patient", "Drive/" + dep, "Staff", "Drive/" + dep, "Parameters", "Drive/" + dep, "Directory", "simulator"), "Submit");
        o.Get(D + "main.add.aspx");
        o.Post(Site.Form("Title", "Far test"), "Add");
        // Opening a record of another table through TB goes by limited1.aspx, and Select there
        // writes that table's title.
        s.Get(D + "main.aspx?TB=Drive%20" + dep + "o&ID=" + Site.Scalar("select ID from [Drive " + dep + "o] where Title='Far test'"));
        Assert.EndsWith("limited1.aspx", s.Url.AbsolutePath);
        s.Post(Site.Form("simulator", dep + "A"), "Select");
        Assert.Contains("Title=Far test", File.ReadAllLines(Folder + "simulator_" + dep + "A.txt"));
    }

    [Fact]
    public void ReadASimulatorFileBack()
    {
        Site s = Clinic();
        // A hand-written file with one key=value per line, as Select writes them. Its Result line
        // maps to ReportLink1.
        File.WriteAllLines(Folder + "simulator_" + dep + "A.txt", new[] { "Test ID=1", "Patient ID=2", "Patient Name=Bob Jones", "Chicane=6", "Straight=300", "Total Time=90", "Number of trucks=4", "Seed=11", "Drive=Right", "Result=r1.txt" });
        s.Get(D + "parameters.aspx");
        s.Post(Site.Form("Simulator", dep + "A"), null, "Simulator");
        var f = s.Fields();
        Assert.Equal(new[] { "2", "Bob Jones", "6", "300", "90", "4", "11", "Right", "r1.txt" },
            new[] { f["PatientID"], f["PatientName"], f["Chicane"], f["Straight"], f["TotalTime"], f["Truck"], f["Seed"], f["Drive"], f["ReportLink1"] });
        // insert or ignore keeps a row already present from failing the insert. The row gives
        // patient records a page to open.
        Site.Scalar("insert or ignore into VM_Plugin (ID, Path) values (100900, 'applications/PatientInformation/Data_Basic/main.aspx')");
        s.Post(null, "PatientDetail");
        // The patient is found by its code, so code 2 leads to Jones.
        Assert.Contains("ID=" + Id("Jones"), s.Url.Query);
        Row(100900, "Neil", "P_I_C", "O'5");
        s.Get(D + "parameters.aspx");
        s.Post(Site.Form("Simulator", dep + "A"), null, "Simulator");
        // A code holding an apostrophe still finds its patient.
        s.Post(Site.Form("PatientID", "O'5"), "PatientDetail");
        Assert.Contains("ID=" + Id("Neil"), s.Url.Query);
        s.Get(D + "parameters.aspx");
        s.Post(Site.Form("Simulator", dep + "B"), null, "Simulator");
        Assert.Contains("The simulator has no file.", s.Text);
        // With no file, the page reports it and leaves the fields empty.
        Assert.Equal("", s.Fields()["PatientID"]);
    }

    [Fact]
    public void TestOverview()
    {
        Site s = Clinic();
        string t1 = AddTest(s, "T1");
        AddTest(s, "T2");
        s.Get(D + "main.aspx?ID=" + t1);
        s.Post(null, "Select");
        s.Get(D + "overview_data.aspx");
        Assert.Contains("T1 " + dep + "B Ann Smith Tom Ng 3 400 120 7 2 Left", s.Text);
        // The count covers both tests, including the one that was not handed over.
        Assert.Contains(": 2 tests", s.Text);
        s.Post(Site.Form("Keyword", "T2"), "Go");
        Assert.DoesNotContain("T1", s.Text);
        Site.Scalar("insert or ignore into VM_Plugin (ID, Path) values (100900, 'applications/PatientInformation/Data_Basic/main.aspx')");
        s.Get(D + "overview_data.aspx");
        s.Click(t1, "Ann Smith");
        Assert.Contains("ID=" + Id("Smith"), s.Url.Query);
    }

    [Fact]
    public void PickLists()
    {
        Site s = Clinic();
        s.Get(D + "lookup1.aspx");
        // lookup1 lists ID, code and name. Select returns the ID to the opening window through
        // window.parent.returnValue.
        Assert.Contains(Id("Smith") + " 1 Ann Smith Select " + Id("Jones") + " 2 Bob Jones Select", s.Text);
        Assert.Contains("window.parent.returnValue=&#39;" + Id("Smith") + "&#39;", s.Body);
        s.Get(D + "lookup2.aspx?keyword=Course B");
        Assert.Contains("Course B 1 200 60 0", s.Text);
        Assert.DoesNotContain("Course A", s.Text);
        // lookup3's keyword matches the staff code, so only Lee remains.
        s.Get(D + "lookup3.aspx?keyword=S7");
        Assert.Contains("S7 Kim Lee", s.Text);
        Assert.DoesNotContain("Ng", s.Text);
    }

    [Fact]
    public void Settings()
    {
        Site s = Clinic();
        s.Get(D + "options.aspx");
        Assert.Equal("Drive/" + dep, s.Fields()["Staff"]);
        s.Post(Site.Form("Staff", "Nowhere/none"), "Submit");
        // A department that does not exist is refused, and the stored setting stays unchanged.
        Assert.Contains("Wrong department.", s.Text);
        s.Get(D + "options.aspx");
        Assert.Equal("Drive/" + dep, s.Fields()["Staff"]);
        Assert.Equal("simulator", s.Fields()["Directory"]);
        string name = Site.Unique("clerk");
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '-', '*', '*', '*', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Drive&b=" + dep);
        u.Get(D + "options.aspx");
        // For a user without super rights, Submit is rendered disabled. The check looks at the 60
        // characters after its name attribute.
        Assert.Contains("disabled", u.Body.Substring(u.Body.IndexOf("name=\"Submit\""), 60));
    }
}
