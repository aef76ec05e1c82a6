/*
 * Tests the sleep-study scoring pages. Studies builds a department holding study types, a scorer,
 * a patient, two staff records and three studies, and each test checks the stored or shown
 * results. Id and Info look records up by title in the department's table, and Info decodes the
 * stored XML once so the checks can compare plain tags. The scorer and DVD status values are
 * derived from the checkboxes and fields posted when a study is added or modified.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

// 022_VmScoringInformation: scoring of sleep studies, each test in a department of its own.
public class ScoringInformationTests
{
    const string S = "applications/ScoringInformation/";

    /// <summary>
    /// Scalar returns null when no row matches, so ToString then throws.
    /// </summary>
    static string Id(string dep, string title) { return Site.Scalar("select ID from [Clinic " + dep + "] where Title='" + title + "'").ToString(); }
    static string Info(string dep, string title) { return WebUtility.HtmlDecode((string)Site.Scalar("select Information from [Clinic " + dep + "] where Title='" + title + "'")); }

    // A department with patient 2001 Kim Lee, staff S-1 Ned Night and S-2 Sal Score, the study types
    // PSG and MSLT, the scorer Sam, and three studies: Study 1 (linked to all three, PSG, 3 Nov 2026),
    // Study 2 (MSLT, scorer Sam picked, scored and checked, 1 Dec 2026), Study 3 (PSG, Tina, 2 Dec 2026).
    static Site Studies(out string dep)
    {
        dep = Site.Unique("S");
        Site s = Site.InDepartment("Clinic", dep);
        s.Get(S + "studytypes.aspx");
        s.Post(Site.Form("Information", "PSG\nMSLT"), "Modify");
        s.Get("scorers.aspx");
        s.Post(Site.Form("Information", "Sam"), "Modify");
        s.Get(Site.Root + "applications/PatientInformation/Data_Basic/main.add.aspx");
        s.Post(Site.Form("Title", "Lee", "PatientID", "2001", "Surname", "Lee", "Givennames", "Kim"), "Add");
        foreach (string[] st in new[] { new[] { "Ned", "S-1", "Night" }, new[] { "Sal", "S-2", "Score" } })
            Site.Scalar("insert into [Clinic " + dep + "](PID, Title, Information) values (100500, '" + st[0] + "', '" + WebUtility.HtmlEncode("<root><H_R_S>" + st[1] + "</H_R_S><G_N>" + st[0] + "</G_N><S_N>" + st[2] + "</S_N></root>") + "')");
        s.Get(Site.Root + S + "main.add.aspx");
        // Posting with the list as event target acts like the list's automatic postback.
        s.Post(Site.Form("StudyTypeList", "PSG"), null, "StudyTypeList");
        // Each lk_id field with its Go button links the patient, then the first staff member, then
        // the second.
        s.Post(Site.Form("lk_id1", Id(dep, "Lee")), "Go1");
        s.Post(Site.Form("lk_id2", Id(dep, "Ned")), "Go2");
        s.Post(Site.Form("lk_id3", Id(dep, "Sal")), "Go3");
        // The date is posted in parts: DA3 is the year, DA2 the month and DA1 the day.
        s.Post(Site.Form("Title", "Study 1", "DA3", "2026", "DA2", "11", "DA1", "3", "DVD", "DVD-7", "ReportLink1", "index.htm"), "Add");
        s.Get("main.add.aspx");
        s.Post(Site.Form("ScorerList", "Sam"), null, "ScorerList");
        // Study 2 types a patient name rather than linking a patient record.
        s.Post(Site.Form("Title", "Study 2", "DA3", "2026", "DA2", "12", "DA1", "1", "PatientName", "Walk In", "StudyType", "MSLT", "ScorerCheck", "on", "DVD", "DVD-8", "DVDCheck", "on"), "Add");
        s.Get("main.add.aspx");
        s.Post(Site.Form("Title", "Study 3", "DA3", "2026", "DA2", "12", "DA1", "2", "StudyType", "PSG", "NightTech", "Tina"), "Add");
        return s;
    }

    [Fact]
    public void ScoringRecords()
    {
        Site s = Studies(out string dep);
        string one = Info(dep, "Study 1");
        // Study 1 has staff linked but no checks, so it is In progress and its DVD is Not Checked.
        // Study 2's checks give Scored and Checked. Study 3, with no DVD, gives Unscored and Not
        // backed up.
        foreach (string t in new[] { "<P_N>Kim Lee</P_N>", "<S_T>PSG</S_T>", "<P_I_C>2001</P_I_C>", "<H_R_S>S-1</H_R_S>", "<H_R_S_2>S-2</H_R_S_2>", "<S_C>In progress</S_C>", "<D_C>Not Checked</D_C>" }) Assert.Contains(t, one);
        Assert.Contains("<S_C>Scored</S_C>", Info(dep, "Study 2"));
        Assert.Contains("<D_C>Checked</D_C>", Info(dep, "Study 2"));
        Assert.Contains("<S_C>Unscored</S_C>", Info(dep, "Study 3"));
        Assert.Contains("<D_C>Not backed up</D_C>", Info(dep, "Study 3"));

        s.Get("main.modify.aspx?ID=" + Id(dep, "Study 1"));
        s.Post(Site.Form("ScorerCheck", "on", "DVDCheck", "on"), "Modify");
        one = Info(dep, "Study 1");
        // Modifying only the checks keeps the links and updates both status values.
        foreach (string t in new[] { "<P_I_C>2001</P_I_C>", "<H_R_S_2>S-2</H_R_S_2>", "<S_C>Scored</S_C>", "<D_C>Checked</D_C>" }) Assert.Contains(t, one);
        s.Post(null, "Clear2");
        s.Post(Site.Form("NightTech", "Tom"), "Modify");
        // After Clear2 and a typed night tech, S-1 is no longer in the record.
        Assert.DoesNotContain("S-1", Info(dep, "Study 1"));

        s.Get("main.aspx?ID=" + Id(dep, "Study 1"));
        s.Post(null, "PatientDetail");
        Assert.Equal("Lee", s.Fields()["Surname"]);
        s.Get(Site.Root + S + "main.aspx?ID=" + Id(dep, "Study 2"));
        s.Post(null, "PatientDetail");
        // Study 2 has no linked patient, so asking for patient details ends on noinfo.htm.
        Assert.EndsWith("/vm/common/noinfo.htm", s.Url.AbsolutePath);
    }

    [Fact]
    public void ScoringOverview()
    {
        Site s = Studies(out string dep);
        s.Get(Site.Root + S + "overview_data.aspx");
        Assert.Contains("3 records", s.Text);
        Assert.Contains("Study 2 Walk In MSLT Sam Yes DVD-8 Yes", s.Text);
        Assert.Contains("Study 1 Kim Lee PSG Ned Night Sal Score In progress DVD-7 No", s.Text);
        // Clicking the patient name in Study 1's row opens that patient's read-only page.
        s.Click(Id(dep, "Study 1"), "Kim Lee");
        Assert.EndsWith("PatientInformation/Data_Basic/limited1.aspx", s.Url.AbsolutePath);
        Assert.Equal("Lee", s.Fields()["Surname"]);
    }

    [Fact]
    public void Counts()
    {
        Site s = Studies(out string dep);
        s.Get(Site.Root + S + "statistics_studytype.aspx");
        // All three studies are counted. The December period holds only Studies 2 and 3, giving
        // one of each type.
        Assert.Contains("MSLT 1 PSG 2", s.Text);
        s.Post(Site.Form("DA3", "2026", "DA2", "12", "DA1", "1", "DB3", "2026", "DB2", "12", "DB1", "31"), "Period");
        Assert.Contains("MSLT 1 PSG 1", s.Text);
        s.Get("monthly_studytype.aspx");
        s.Post(Site.Form("FieldList", "PSG"), null, "FieldList");
        s.Post(null, "Go");
        // The monthly PSG counts are one in December (Study 3) and one in November (Study 1).
        Assert.Contains("2026 December 1 2026 November 1", s.Text);
    }
}
