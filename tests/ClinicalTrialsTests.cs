/*
 * Covers trial records kept in a Clinic department table: add, view, modify and delete on several
 * record pages, and the list of all records. Info and Id read a record's Information text or ID by
 * title straight from the table. TrialRecords walks one department through the scorer list, a
 * sleep study, its report links and ARES device entries. AllRecordsOfTheDepartment mixes a record
 * added on a page with a row inserted by SQL.
 */
using System.Collections.Generic;
using Xunit;

// 009_VmClinicalTrials: trial records of a sleep clinic, each test in a department of its own.
public class ClinicalTrialsTests
{
    const string C = "applications/InformationCenter/ClinicalTrials/";

    static string Info(string dep, string title) { return (string)Site.Scalar("select Information from [Clinic " + dep + "] where Title='" + title + "'"); }
    static string Id(string dep, string title) { return Site.Scalar("select ID from [Clinic " + dep + "] where Title='" + title + "'").ToString(); }

    [Fact]
    public void TrialRecords()
    {
        string dep = Site.Unique("T");
        Site s = Site.InDepartment("Clinic", dep);
        s.Get(C + "scorerlist.aspx");
        s.Post(Site.Form("Information", "Ann\nBob"), "Modify");
        s.Get("sleep_study.add.aspx");
        // Picking the scorer posts back before the full form is added.
        s.Post(Site.Form("ScorerList", "Bob"), null, "ScorerList");
        s.Post(Site.Form("Title", "SS1", "PatientID", "P7", "StudyNumber", "S-100", "ScoredCheck", "on", "ReportLink1", "index.htm", "PWE", "e1"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // ScoredCheck on is stored as 1, and SavedCheck, left unset, as 0.
        foreach (string t in new[] { "P_I&gt;P7", "S_R&gt;Bob", "S_C&gt;1", "S_V&gt;0", "R_1&gt;index.htm" }) Assert.Contains(t, Info(dep, "SS1"));
        Assert.Equal("101405", Site.Scalar("select PID from [Clinic " + dep + "] where Title='SS1'").ToString());
        s.Get("fw_study.add.aspx");
        // Titles clash across record pages and regardless of case.
        s.Post(Site.Form("Title", "ss1"), "Add");
        Assert.Contains("The title is existed in the database.", s.Text);

        s.Get("sleep_study.aspx?ID=" + Id(dep, "SS1"));
        // Report1 follows the stored link index.htm; Report2 has none and lands on nolink.htm.
        s.Post(null, "Report1");
        Assert.EndsWith("/vm/index.htm", s.Url.AbsolutePath);
        // Reloads by absolute path because the redirect left the Site outside this folder.
        s.Get(Site.Root + C + "sleep_study.aspx?ID=" + Id(dep, "SS1"));
        s.Post(null, "Report2");
        Assert.EndsWith(C + "nolink.htm", s.Url.AbsolutePath);
        s.Get(Site.Root + C + "sleep_study.modify.aspx?ID=" + Id(dep, "SS1"));
        // Modify leaves the edit password set on add untouched.
        s.Post(Site.Form("SavedCheck", "on"), "Modify");
        Assert.Contains("S_V&gt;1", Info(dep, "SS1"));
        Assert.Equal("e1", Site.Scalar("select PWEdit from [Clinic " + dep + "] where Title='SS1'"));

        // ARES device: Sent is stored as 0, Returned as 1, and shown back so.
        s.Get("ares_device.add.aspx");
        s.Post(Site.Form("Title", "Dev1", "DeviceID", "D1"), "Add");
        s.Get("ares_device.add.aspx");
        s.Post(Site.Form("Title", "Dev2", "DeviceID", "D2", "SR", "Returned"), "Add");
        Assert.Contains("S_R&gt;0", Info(dep, "Dev1"));
        Assert.Contains("S_R&gt;1", Info(dep, "Dev2"));
        s.Get("ares_device.modify.aspx?ID=" + Id(dep, "Dev2"));
        Assert.Equal("Returned", s.Fields()["SR"]);
        s.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [Clinic " + dep + "] where Title='Dev2'"));
    }

    [Fact]
    public void AllRecordsOfTheDepartment()
    {
        string dep = Site.Unique("T");
        Site s = Site.InDepartment("Clinic", dep);
        s.Get(C + "fw_device.add.aspx");
        s.Post(Site.Form("Title", "Dev1", "DeviceID", "D1", "DirectoryTree", "Lab"), "Add");
        // A row put in by SQL with a Link of its own and no directory, so it drops out when the
        // list narrows to Lab.
        Site.Scalar("insert into [Clinic " + dep + "](PID, [DateTime], Title, Keyword, Link, Information) values (0, '2025-01-05', 'Note', 'Office', 'index.htm', '')");
        s.Get("records_all.aspx");
        s.Post(null, "All"); // the list ends at the second it was opened, All at the end of today
        Assert.Contains("2 records", s.Text);
        // Clicking the record's directory name Lab narrows the list to that directory.
        s.Click(Id(dep, "Dev1"), "Lab");
        Assert.Contains("1 records", s.Text);
        Assert.DoesNotContain("Note", s.Text);
        s.Click(Id(dep, "Dev1"), "View");
        Assert.EndsWith(C + "fw_device.aspx", s.Url.AbsolutePath);
        Assert.Equal("D1", s.Fields()["DeviceID"]);
        s.Get("records_all.aspx");
        s.Click(Id(dep, "Note"), "View");
        // View on the SQL row goes straight to its Link.
        Assert.EndsWith("/vm/index.htm", s.Url.AbsolutePath);
    }
}
