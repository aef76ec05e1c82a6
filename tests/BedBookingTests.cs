/*
 * Checks the bed roster: bookings made through its add page, the week view read cell by cell,
 * clicks on roster cells that open an add or modify page, and the department options. Book posts
 * one booking for a bed and a day counted from today, with a name for each of three shifts. Row
 * and Click both find a roster row by its first cell, the date and shift, so they rely on Day
 * printing the date as the roster does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// 006_VmBedBooking: the week's bed roster, its bookings and settings, each test in a department of its own.
public class BedBookingTests
{
    const string B = "applications/BedBooking/";
    /// <summary>
    /// Today plus d days as month/day/year in the invariant culture, the form used by the add
    /// page's DT parameter and the roster's first column.
    /// </summary>
    static string Day(int d) { return DateTime.Today.AddDays(d).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); }

    static void Book(Site s, int bed, int day, string title, string m, string a, string e)
    {
        s.Get(Site.Root + B + "Roster/main.add.aspx?Bed=" + bed + "&DT=" + Day(day));
        s.Post(Site.Form("Title", title, "Morning", m, "Afternoon", a, "Evening", e), "Add");
    }

    static Site Roster(Site s) { s.Get(Site.Root + B + "tool/roster.view.aspx"); return s; }

    static string Row(Site s, string key)
    {
        // Takes the first row whose cell is exactly key.
        Match row = Regex.Matches(s.Body, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(r => r.Value.Contains("<td>" + key + "</td>"));
        // Drops the key cell, strips tags and &nbsp from the rest and joins them with |, so an
        // empty bed gives an empty field: "|Ann||||||Dan" means beds 1 to 8 with Ann in bed 2 and
        // Dan in bed 8.
        return string.Join("|", Regex.Matches(row.Value, "<td>(.*?)</td>").Cast<Match>().Skip(1).Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>|&nbsp", "")).Trim()));
    }

    // Clicks bed `bed` in the roster row `key`.
    static void Click(Site s, string key, int bed)
    {
        // The body is decoded first so the postback call's quotes match the pattern.
        string row = Regex.Matches(WebUtility.HtmlDecode(s.Body), "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(r => r.Value.Contains("<td>" + key + "</td>")).Value;
        // The n-th postback link in the row belongs to bed n, hence bed - 1 as the index.
        s.Post(null, null, Regex.Matches(row, "__doPostBack\\('([^']*)'")[bed - 1].Groups[1].Value);
    }

    [Fact]
    public void RosterPlacesBookingsByDayShiftAndBed()
    {
        string dep = Site.Unique("B");
        Site s = Site.InDepartment("Beds", dep);
        Book(s, 2, 1, "b1", "Ann", "Bob", "Cat");
        Book(s, 8, 1, "b2", "Dan", "", "Eve");
        // Day 9 lies past the days the roster shows, so Out must not appear.
        Book(s, 3, 9, "b3", "Out", "Out", "Out");
        Roster(s);
        Assert.Equal("|Ann||||||Dan", Row(s, Day(1) + " Morning"));
        Assert.Equal("|Bob||||||", Row(s, Day(1) + " Afternoon"));
        Assert.Equal("|Cat||||||Eve", Row(s, Day(1) + " Evening"));
        Assert.Equal("|||||||", Row(s, Day(6) + " Morning"));
        Assert.DoesNotContain("Out", s.Text);
        // A user without Modify right keeps the last bed.
        string name = Site.Unique("nurse");
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, Limited1, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '-', '*', '*', '-', '-', '')");
        Site u = Site.SignedIn(name, "pw");
        u.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Beds&b=" + dep);
        // The other user's roster shows the same morning row.
        Assert.Equal("|Ann||||||Dan", Row(Roster(u), Day(1) + " Morning"));
    }

    [Fact]
    public void BookABedFromTheRoster()
    {
        string dep = Site.Unique("B");
        Site s = Site.InDepartment("Beds", dep);
        // An empty cell opens the add page for that bed and day, with both fields filled in.
        Click(Roster(s), Day(2) + " Morning", 4);
        Assert.EndsWith("Roster/main.add.aspx?Bed=4&DT=" + Day(2), s.Url.PathAndQuery);
        Assert.Equal(new[] { "4", Day(2) }, new[] { s.Fields()["Bed"], s.Fields()["DT"] });
        s.Post(Site.Form("Title", "k1", "Morning", "Ann", "Afternoon", "Bob", "Evening", "Cat"), "Add");
        Assert.Contains("Successfully added.", s.Text);
        // Titles clash regardless of case: K1 is refused because k1 exists.
        Book(s, 6, 2, "K1", "X", "X", "X");
        Assert.Contains("The title is existed in the database.", s.Text);
        // Bed 6 in the evening is still empty, so it opens the add page again.
        Click(Roster(s), Day(2) + " Evening", 6);
        Assert.EndsWith("Roster/main.add.aspx?Bed=6&DT=" + Day(2), s.Url.PathAndQuery);
        string id = Site.Scalar("select ID from [Beds " + dep + "] where Title='k1'").ToString();
        // A booked cell opens the modify page of the booking that holds it.
        Click(Roster(s), Day(2) + " Evening", 4);
        Assert.EndsWith("Roster/main.modify.aspx?ID=" + id, s.Url.PathAndQuery);
        Assert.Equal("Cat", s.Fields()["Evening"]);
        s.Post(Site.Form("Evening", "Dora"), "Modify");
        Assert.Contains("Successfully modified.", s.Text);
        Assert.Equal("|||Dora||||", Row(Roster(s), Day(2) + " Evening"));
        s.Get(Site.Root + B + "Roster/main.aspx?ID=" + id);
        Assert.Equal(new[] { "k1", "4", "Ann", "Dora" }, new[] { s.Fields()["Title"], s.Fields()["Bed"], s.Fields()["Morning"], s.Fields()["Evening"] });
    }

    [Fact]
    public void BedBookingSettings()
    {
        string dep = Site.Unique("B");
        Site s = Site.InDepartment("Beds", dep);
        s.Get(Site.Root + B + "options.aspx");
        // One wrong department rejects the whole save, so nothing is stored at this PID.
        s.Post(Site.Form("Patient", "Beds/" + dep, "Staff1", "Beds/" + dep, "Staff2", "Beds/nowhere"), "Submit");
        Assert.Contains("Wrong department.", s.Text);
        Assert.Null(Site.Scalar("select Information from [Beds " + dep + "] where PID=102352"));
        // Only Staff2 is resent; the other two fields keep the values from the refused post.
        s.Post(Site.Form("Staff2", "Office/General"), "Submit");
        Assert.Contains("Saved.", s.Text);
        s.Get(Site.Root + B + "options.aspx");
        Assert.Equal(new[] { "Beds/" + dep, "Beds/" + dep, "Office/General" }, new[] { s.Fields()["Patient"], s.Fields()["Staff1"], s.Fields()["Staff2"] });
        string info = (string)Site.Scalar("select Information from [Beds " + dep + "] where PID=102352");
        // The stored settings hold the department's AutoID, not its name.
        Assert.Contains("S_2&gt;" + Site.Scalar("select AutoID from VM_Department where Category='Office' and Department='General'") + "&lt;", info);
    }
}
