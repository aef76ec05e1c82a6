/*
 * Tests the day planner of the schedule pages. Planner creates a fresh department, stores its
 * staff list, opens panel.aspx and records the department's table name in table, which the tests
 * use to query rows directly. xUnit builds a new class instance for each test, so table never
 * carries over from one test to another. Entries are added through main.add.aspx by slot number
 * and date, then checked on the panel or in the stored Information.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// 021_VmSchedule: the day planner and its entries, each test in a department of its own.
public class ScheduleTests
{
    const string App = "applications/Schedule/";
    /// <summary>
    /// Bracketed SQL table name of the department, set by Planner.
    /// </summary>
    string table;

    Site Planner(string staff)
    {
        string dep = Site.Unique("Plan");
        table = "[Schedule " + dep + "]";
        Site s = Site.InDepartment("Schedule", dep);
        s.Get(Site.Root + App + "list_staff.aspx");
        s.Post(Site.Form("Information", staff), "Modify");
        // The relative path resolves against list_staff.aspx, so it opens the panel of the same
        // application.
        s.Get("panel.aspx");
        return s;
    }

    /// <summary>
    /// Returns the text of the element with this id up to its first tag, or "" when there is no
    /// such element.
    /// </summary>
    static string Label(Site s, string id) { return Regex.Match(s.Body, "id=\"" + id + "\">([^<]*)<").Groups[1].Value; }

    [Fact]
    public void PanelShowsTwentySlotsOfTheOnlyStaffMemberAndOpensTheirPages()
    {
        Site s = Planner("Ann O'Neil");
        Assert.Equal("Ann O'Neil", Label(s, "StaffName"));
        // One 00:00 - 06:00 slot, eighteen hourly slots from 06:00 to 24:00, and Any time: 1 + 18
        // + 1 = 20 Edit links.
        Assert.Equal(20, Regex.Matches(s.Body, ">Edit<").Count);
        Assert.Contains("0 00:00 - 06:00 View Edit 0 06:00 - 07:00", s.Text);
        Assert.Contains("0 23:00 - 24:00 View Edit 0 Any time View Edit", s.Text);
        string today = Label(s, "Date");
        // Moving forward one day and back again returns to the starting date.
        s.Post(null, "NextDay");
        Assert.NotEqual(today, Label(s, "Date"));
        s.Post(null, "PreviousDay");
        Assert.Equal(today, Label(s, "Date"));

        // Click finds the grid row whose cell is this slot text, then follows its Edit link.
        s.Click("09:00 - 10:00", "Edit");
        Assert.Contains("main.add.aspx", s.Url.AbsolutePath);
        Assert.Equal("09:00 - 10:00", s.Fields()["Time"]);
        s.Post(Site.Form("Title", "Budget meeting", "Content", "Room 4"), "Add");
        s.Get("panel.aspx");
        Assert.Contains("09:00 - 10:00 Budget meeting View Edit", s.Text);
        s.Click("09:00 - 10:00", "Edit");
        // Once the slot holds an entry, its Edit link leads to the modify page instead of the add
        // page.
        Assert.Contains("main.modify.aspx", s.Url.AbsolutePath);
    }

    [Fact]
    public void AddSavesSlotAndDateIdAndAddAgainModifiesTheSameEntry()
    {
        Site s = Planner("Bob");
        // Slot numbers map to labels: 0 is 00:00 - 06:00, 3 is 08:00 - 09:00, and 19 is Any time.
        s.Get("main.add.aspx?Staff=Bob&Date=2025-03-05&Time=19");
        Assert.Equal("Any time", s.Fields()["Time"]);
        s.Post(Site.Form("Title", "Call home", "Content", "first"), "Add");
        // A second Add from the same page updates the saved entry; only Content changes because
        // Title is reposted.
        s.Post(Site.Form("Content", "second"), "Add");
        Assert.Equal("Saved.", Label(s, "Msg"));
        string info = (string)Site.Scalar("select group_concat(Information) from " + table + " where PID=102200");
        // The entry is stored as encoded XML holding the date without separators, the slot number
        // and the last content.
        Assert.Contains("&lt;D_E&gt;20250305&lt;/D_E&gt;", info);
        Assert.Contains("&lt;T_M&gt;19&lt;/T_M&gt;", info);
        Assert.Contains("&lt;C_T&gt;second&lt;/C_T&gt;", info);
        s.Get("main.add.aspx?Staff=Bob&Date=2025-03-05&Time=0");
        Assert.Equal("00:00 - 06:00", s.Fields()["Time"]);
        s.Post(Site.Form("Title", "Call home", "Content", "again"), "Add");
        // The same title in another slot on the same date is refused.
        Assert.Equal("This title is already used.", Label(s, "Msg"));
    }

    [Fact]
    public void EntryIsShownChangedAndClearedWhenContentIsEmpty()
    {
        Site s = Planner("Cy");
        s.Get("main.add.aspx?Staff=Cy&Date=2025-03-05&Time=3");
        s.Post(Site.Form("Title", "Dentist", "Content", "Bring card"), "Add");
        string id = s.Fields()["infoid"];
        s.Get("main.aspx?ID=" + id);
        Assert.Contains("March", s.Fields()["Date"]);
        Assert.Equal("08:00 - 09:00", s.Fields()["Time"]);
        s.Get("main.modify.aspx?ID=" + id);
        s.Post(Site.Form("Content", "No card"), "Modify");
        Assert.Contains("No card", (string)Site.Scalar("select Information from " + table + " where ID=" + id));
        // Saving empty content deletes the entry's row.
        s.Post(Site.Form("Content", ""), "Modify");
        Assert.Equal(0L, Site.Scalar("select count(*) from " + table + " where ID=" + id));
    }

    [Fact]
    public void EntryOfAStaffMemberWithAnAmpersandIsShownOnThePanel()
    {
        // A staff name containing an ampersand must still match its entries on the panel.
        Site s = Planner("Smith & Jones");
        s.Click("10:00 - 11:00", "Edit");
        s.Post(Site.Form("Title", "Audit", "Content", "Books"), "Add");
        s.Get("panel.aspx");
        Assert.Contains("10:00 - 11:00 Audit View Edit", s.Text);
    }
}
