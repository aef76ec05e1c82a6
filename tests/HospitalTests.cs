/*
 * Drives the Hospital pages over HTTP through Site, then checks page text, form fields and the
 * rows in the table [Hospital <dep>]. Patient records keep their fields in an Information text of
 * bracketed headings, each followed by its value on the next line, while bed-monitor links keep
 * just a bed number. The replay test first rewrites a SQLite file of bed data, then reads the
 * chart variables from the script that the toolbar page emits.
 */
using System;
using System.Collections.Generic;
using Xunit;

// 012_VmHospital: patient admissions, bed-monitor links and the replay of a bed's recorded data,
// each test in a department of its own.
public class HospitalTests
{
    const string H = "applications/Hospital/";
    /// <summary>
    /// Next year, used both in the posted year fields and in the stored times the tests expect
    /// back.
    /// </summary>
    static readonly string Year = (DateTime.Today.Year + 1).ToString();

    static Site Ward(out string dep)
    {
        dep = Site.Unique("H");
        return Site.InDepartment("Hospital", dep);
    }

    // Ann Smith, female, born 3 April 1980, bed 3 from 10 January next year 08:30 to 12 January 09:00.
    static void Admit(Site s, string title, params string[] more)
    {
        s.Get(Site.Root + H + "add.aspx?Link=" + H + "detail.aspx");
        Fill(s, title, more);
    }

    static void Fill(Site s, string title, params string[] more)
    {
        // DA fields are day, month and year of birth; DB and DC are day, month, year, hour and
        // minute of start and end; sex2 comes back as F when stored and as Female when viewed.
        var f = Site.Form("Title", title, "Surname", "Smith", "Givennames", "Ann", "sex", "sex2", "Address", "1 Rd", "Phone", "555",
            "DA1", "3", "DA2", "4", "DA3", "1980", "DB1", "10", "DB2", "1", "DB3", Year, "DB4", "8", "DB5", "30",
            "DC1", "12", "DC2", "1", "DC3", Year, "DC4", "9", "DC5", "0", "Bed", "3");
        // Extra arguments are name and value pairs that replace the defaults, so they must come in
        // pairs.
        for (int i = 0; i < more.Length; i += 2) f[more[i]] = more[i + 1];
        s.Post(f, "Submit");
    }

    static string Id(string dep, string title) { return Site.Scalar("select ID from [Hospital " + dep + "] where Title='" + title + "'").ToString(); }

    [Fact]
    public void AdmitAPatient()
    {
        Site s = Ward(out string dep);
        // Through the seeded plug-in link, filed as a document in add1 and opened from search1.
        s.Get(Site.Root + "applications/InformationCenter/add/add1.aspx");
        s.Post(Site.Form("category", "Hospital"), null, "category");
        s.Post(Site.Form("plug", "VM Hospital: admit a patient"), null, "plug");
        s.Post(Site.Form("Title", "Admit"), "Add");
        s.Get(Site.Root + "applications/InformationCenter/search/search1.aspx");
        s.Click(Id(dep, "Admit"), "Admit");
        Fill(s, "P1");
        Assert.Contains("Successfully added.", s.Text);
        s.Get(Site.Root + "applications/InformationCenter/search/search1.aspx");
        s.Click(Id(dep, "P1"), "P1");
        Assert.EndsWith(H + "detail.aspx?ID=" + Id(dep, "P1"), s.Url.PathAndQuery);
        Assert.Equal("Smith", s.Fields()["Surname"]);
        // This title differs from P1 only in case and is still refused, so the count below stays
        // at one patient besides the Admit document.
        Admit(s, "p1", "Surname", "Other");
        Assert.Contains("The title is existed in the database.", s.Text);
        Assert.Equal(1L, Site.Scalar("select count(*) from [Hospital " + dep + "] where Title<>'Admit'"));
        Assert.Equal(H + "detail.aspx", Site.Scalar("select Link from [Hospital " + dep + "] where Title='P1'"));
        string info = (string)Site.Scalar("select Information from [Hospital " + dep + "] where Title='P1'");
        // Times are stored month first with seconds, and the sex as a single letter.
        foreach (string t in new[] { "[Surname]\r\nSmith\r\n[Given Names]\r\nAnn\r\n[Sex]\r\nF\r\n", "[Address]\r\n1 Rd\r\n[Phone]\r\n555\r\n",
            "[Start Time]\r\n01/10/" + Year + " 08:30:00\r\n[End Time]\r\n01/12/" + Year + " 09:00:00\r\n[Bed]\r\n3\r\n" }) Assert.Contains(t, info);
    }

    [Fact]
    public void ChangeAPatient()
    {
        Site s = Ward(out string dep);
        Admit(s, "P1");
        Admit(s, "P2", "Surname", "Jones", "sex", "sex1");
        s.Get(Site.Root + H + "modify.aspx?ID=" + Id(dep, "P1") + "&Link=" + H + "detail.aspx");
        var f = s.Fields();
        // The modify page splits the stored text back into the separate date and choice fields.
        Assert.Equal(new[] { "Smith", "sex2", "3", "4", "1980", "10", "8", "30", "3" }, new[] { f["Surname"], f["sex"], f["DA1"], f["DA2"], f["DA3"], f["DB1"], f["DB4"], f["DB5"], f["Bed"] });
        s.Post(Site.Form("Phone", "777", "Bed", "4"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);
        Assert.Equal("2", s.Fields()["step"]);
        // The same form is posted again after the save, this time with another patient's title.
        s.Post(Site.Form("Title", "P2"), "Submit");
        Assert.Contains("The title is existed in the database.", s.Text);
        string info = (string)Site.Scalar("select Information from [Hospital " + dep + "] where Title='P1'");
        Assert.Contains("[Phone]\r\n777\r\n", info);
        Assert.Contains("[Bed]\r\n4\r\n", info);
    }

    [Fact]
    public void DayPastTheMonthsEndAndARecordFromAnEarlierYear()
    {
        Site s = Ward(out string dep);
        // Day 31 in month 4, a month of 30 days, is stored as day 30 rather than refused.
        Admit(s, "P1", "DB1", "31", "DB2", "4");
        Assert.Contains("Successfully added.", s.Text);
        Assert.Contains("[Start Time]\r\n04/30/" + Year + " 08:30:00", (string)Site.Scalar("select Information from [Hospital " + dep + "] where Title='P1'"));
        string last = (DateTime.Today.Year - 1).ToString();
        // Moving the stored times to last year shows that both year lists also offer earlier years
        // and select them.
        Site.Scalar("update [Hospital " + dep + "] set Information=replace(Information, '/" + Year + " ', '/" + last + " ') where Title='P1'");
        s.Get(Site.Root + H + "modify.aspx?ID=" + Id(dep, "P1") + "&Link=" + H + "detail.aspx");
        Assert.Equal(new[] { last, last }, new[] { s.Fields()["DB3"], s.Fields()["DC3"] });
    }

    [Fact]
    public void ViewAPatient()
    {
        Site s = Ward(out string dep);
        Admit(s, "P1");
        s.Get(Site.Root + H + "detail.aspx?ID=" + Id(dep, "P1"));
        var f = s.Fields();
        Assert.Equal(new[] { "Smith", "Ann", "Female", "1 Rd", "555", "01/10/" + Year + " 08:30:00", "01/12/" + Year + " 09:00:00", "3" },
            new[] { f["Surname"], f["Givennames"], f["Sex"], f["Address"], f["Phone"], f["StartTime"], f["EndTime"], f["Bed"] });
    }

    static void Link(Site s, string title, string bed)
    {
        s.Get(Site.Root + H + "recording_add.aspx?Link=" + H + "recording.aspx");
        s.Post(Site.Form("Title", title, "Keyword", "monitor", "Bed", bed), "Submit");
    }

    [Fact]
    public void DefineABedMonitorLink()
    {
        Site s = Ward(out string dep);
        Link(s, "Mon3", "3");
        Assert.Contains("Successfully added.", s.Text);
        Link(s, "Mon6", "6");
        // Title matching ignores case, so this link is refused like a repeat of Mon6.
        Link(s, "MON6", "7");
        Assert.Contains("The title is existed in the database.", s.Text);
        s.Get(Site.Root + H + "recording_modify.aspx?ID=" + Id(dep, "Mon6") + "&Link=" + H + "recording.aspx");
        Assert.Equal("6", s.Fields()["Bed"]);
        s.Post(Site.Form("Bed", "8"), "Submit");
        Assert.Contains("Successfully modified.", s.Text);
        s.Post(Site.Form("Title", "Mon3"), "Submit");
        Assert.Contains("The title is existed in the database.", s.Text);
        Assert.Equal("8", Site.Scalar("select Information from [Hospital " + dep + "] where Title='Mon6'"));
        Assert.Equal(H + "recording.aspx", Site.Scalar("select Link from [Hospital " + dep + "] where Title='Mon6'"));
    }

    [Fact]
    public void LiveBedMonitor()
    {
        Site s = Ward(out string dep);
        Link(s, "Mon6", "6");
        Admit(s, "P1");
        s.Get(Site.Root + H + "recording.aspx?ID=" + Id(dep, "Mon6"));
        // A monitor link's page names its bed in the script and in the text; a patient record sent
        // to the same page ends on error.htm.
        Assert.Contains("Controller=6</Script>", s.Body);
        Assert.EndsWith("Bed 6", s.Text);
        s.Get(Site.Root + H + "recording.aspx?ID=" + Id(dep, "P1"));
        Assert.EndsWith(H + "error.htm", s.Url.AbsolutePath);
    }

    static void Bed(string sql)
    {
        // The path climbs from the test output folder to run/db; the file name matches bed 5, the
        // bed the replay patient is admitted to.
        using (var cnn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "/../../../../run/db/HospitalBed5.config"))
        {
            cnn.Open();
            using (var cmd = new Mono.Data.Sqlite.SqliteCommand(sql, cnn)) cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Takes the first script block; without the Singleline option the script must sit on one line.
    /// </summary>
    static string Js(Site s) { return System.Text.RegularExpressions.Regex.Match(s.Body, "<Script>(.*?)</Script>").Groups[1].Value; }

    [Fact]
    public void ReplayAPatientsBedData()
    {
        string y = Year + "-01-10 ";
        Bed("delete from VM_Data2");
        // The row dated a day before the admission start lies outside every window and is expected
        // in none.
        Bed("insert into VM_Data2 values (4,'" + y + "09:00:00',10,20),(4,'" + y + "09:01:00',5,30),(4,'" + y + "20:00:00',-2,40),(14,'" + y + "09:00:00',1,2),"
            + "(4,'" + Year + "-01-09 09:00:00',99,99),(0,'" + y + "08:31:00',7,8),(0,'" + y + "08:35:00',3,9)");
        Site s = Ward(out string dep);
        Admit(s, "P1", "Bed", "5");
        string id = Id(dep, "P1");
        s.Get(Site.Root + H + "replay_toolbar.aspx?ID=" + id);
        string d = Year + "0110";
        // One day from the start at zoom 4: 09:00 and 09:01 share x 12 (min 5, max 30); -2 shows as 65534.
        Assert.Contains(", 10 January " + Year + "';PatientName='Ann Smith';PatientID='" + id + "';xmin=" + d + "083000;xmax=" + Year + "0111083000;"
            + "xy0='12,287';xy1='5,30,65534,40';xy2='1,2';xy3='';xy4='';", Js(s));
        // With all three HV fields at 0, the window narrows to ten minutes from the admission
        // start, where the 08:31 and 08:35 rows show.
        s.Post(Site.Form("HV1", "0", "HV2", "0", "HV3", "0"));
        Assert.EndsWith("xmin=" + d + "083000;xmax=" + d + "084000;xy0='59,299';xy1='7,8,3,9';xy2='';xy3='';xy4='';", Js(s));
        // An HV2 of 301 moves the window start 300 seconds later, as LeftT shows, so only the
        // 08:35 row is left.
        s.Post(Site.Form("HV1", "0", "HV2", "301", "HV3", "0"));
        Assert.EndsWith("xmin=" + d + "083500;xmax=" + d + "084500;xy0='0';xy1='3,9';xy2='';xy3='';xy4='';", Js(s));
        Assert.Equal("300", s.Fields()["LeftT"]);
    }
}
