/*
 * Drives the stationery pages of the running site through a Site client, each test in a fresh
 * department whose table is filled directly with SQL and then read back to check what the pages
 * stored. Dept must run first in each test because it also sets the table field that the other
 * steps read. Insert stores encoded XML records and returns their IDs, Move builds a movement's
 * tags, and Label pulls a label's text out of a page. The tests cover movements, lists, per-staff
 * and per-item totals, and the staff lookup with its options page.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// 023_VmStationeryManagement: movements in and out, their lists, the staff lookup and options.
public class StationeryTests
{
    const string App = "applications/StationeryManagement/";
    string table;

    /// <summary>
    /// Makes a department with a unique name and points the client at the stationery application.
    /// For a department name d, table becomes "[Stationery d]".
    /// </summary>
    Site Dept()
    {
        string dep = Site.Unique("Sta");
        table = "[Stationery " + dep + "]";
        Site s = Site.InDepartment("Stationery", dep);
        s.Url = new System.Uri(Site.Root + App);
        return s;
    }

    /// <summary>
    /// Writes a row straight into a department table and returns its ID as text. The tags are
    /// wrapped in a root element and HTML-encoded, so the stored Information holds &amp;lt; and
    /// &amp;gt; instead of angle brackets. That is why later assertions search for the encoded
    /// form. Values go into the SQL unescaped, so titles must not contain quotes.
    /// </summary>
    static string Insert(string table, int pid, string title, string tags, string pwv = "")
    {
        Site.Scalar("insert into " + table + " (PID, Title, Information, PWView, [DateTime]) values (" + pid + ", '" + title + "', '"
            + WebUtility.HtmlEncode("<root>" + tags + "</root>") + "', '" + pwv + "', '2025-03-01')");
        // The largest ID is taken to be the row just inserted.
        return Site.Scalar("select max(ID) from " + table).ToString();
    }

    /// <summary>
    /// Builds the inner tags of one movement in this order: date, staff name, item, quantity, then
    /// an empty O_I element.
    /// </summary>
    static string Move(string date, string staff, string item, string num)
    {
        return "<D_T>" + date + "</D_T><S_T>" + staff + "</S_T><I_T>" + item + "</I_T><N_M>" + num + "</N_M><O_I></O_I>";
    }

    /// <summary>
    /// Returns the text of the element with the given id, up to the first '&lt;'. An absent id
    /// gives an empty string, because the failed match's group is empty.
    /// </summary>
    static string Label(Site s, string id) { return Regex.Match(s.Body, "id=\"" + id + "\">([^<]*)<").Groups[1].Value; }

    /// <summary>
    /// The put-in item is picked from the item list saved on list_item.aspx, and the take-out staff
    /// name is filled from a staff record found by its code.
    /// </summary>
    [Fact]
    public void PutInFromTheItemListAndTakeOutByStaffCode()
    {
        Site s = Dept();
        // A staff record stored with PID 100500 in the same table. The take-out page is expected
        // to resolve code E07 to the given name and surname joined.
        Insert(table, 100500, "Dan Smith", "<H_R_S>E07</H_R_S><G_N>Dan</G_N><S_N>Smith</S_N>");
        s.Get("list_item.aspx");
        s.Post(Site.Form("Information", "Pens\r\nPaper"), "Modify");
        s.Get("put_in.add.aspx");
        // Posts back from the ItemList control with no button, after which the Item field is
        // expected to hold the picked entry.
        s.Post(Site.Form("ItemList", "Paper"), null, "ItemList");
        Assert.Equal("Paper", s.Fields()["Item"]);
        s.Post(Site.Form("Title", "Paper in", "Staff", "Carol", "Num", "20"), "Add");
        // The new put-in row is found by PID 100400, the value the add page is expected to store
        // for put-ins. Take-outs are read below with 100401.
        Assert.Contains("&lt;I_T&gt;Paper&lt;/I_T&gt;", (string)Site.Scalar("select Information from " + table + " where PID=100400"));

        s.Get("take_out.add.aspx");
        // An unknown code leaves Staff empty, and E07 then fills the name from the staff record.
        s.Post(Site.Form("StaffID1", "X99"), "Go");
        Assert.Equal("", s.Fields()["Staff"]);
        s.Post(Site.Form("StaffID1", "E07"), "Go");
        Assert.Equal("Dan Smith", s.Fields()["Staff"]);
        // The stored take-out keeps both the staff code and the resolved name.
        s.Post(Site.Form("Title", "Paper out", "Item", "Paper", "Num", "5"), "Add");
        string info = (string)Site.Scalar("select Information from " + table + " where PID=100401");
        Assert.Contains("&lt;H_R_S&gt;E07&lt;/H_R_S&gt;", info);
        Assert.Contains("&lt;S_T&gt;Dan Smith&lt;/S_T&gt;", info);
    }

    /// <summary>
    /// A guest sees a movement's details only with its password. The department's own client then
    /// modifies one movement and deletes another.
    /// </summary>
    [Fact]
    public void MovementIsViewedWithItsPasswordModifiedAndDeleted()
    {
        Site s = Dept();
        // Recovers the department name from the table field: skipping the 12 characters of
        // "[Stationery " and the closing bracket turns "[Stationery d]" into d.
        string dep = table.Substring(12, table.Length - 13);
        string id = Insert(table, 100400, "Ink in", Move("2025-03-05", "Bob", "Ink", "2"), "sec");
        string id2 = Insert(table, 100401, "Ink out", Move("2025-03-06", "Bob", "Ink", "1"));
        Site g = Site.SignedIn("guest", "guest");
        // The guest opens the banner with the application and department as a and b before reading
        // a record of that department.
        g.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Stationery&b=" + dep);
        g.Get(Site.Root + App + "put_in.aspx?ID=" + id);
        // Without PW the Item field is empty. With the matching PW=sec it shows Ink.
        Assert.Equal("", g.Fields()["Item"]);
        g.Get("put_in.aspx?ID=" + id + "&PW=sec");
        Assert.Equal("Ink", g.Fields()["Item"]);

        s.Get("put_in.modify.aspx?ID=" + id);
        // DA1 is the day part of the movement date 2025-03-05.
        Assert.Equal("5", s.Fields()["DA1"]);
        s.Post(Site.Form("Num", "9"), "Modify");
        // Only the quantity is posted, and the stored Information must then carry an N_M of 9.
        Assert.Contains("&lt;N_M&gt;9&lt;/N_M&gt;", (string)Site.Scalar("select Information from " + table + " where ID=" + id));
        s.Get("take_out.modify.aspx?ID=" + id2);
        s.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from " + table + " where ID=" + id2));
    }

    [Fact]
    public void MovementsListPutInAndTakeOutApartAndFilterByKeyword()
    {
        Site s = Dept();
        Insert(table, 100400, "Paper in", Move("2025-03-01", "Carol", "Paper", "20"));
        Insert(table, 100401, "Pens out", Move("2025-03-02", "Eve", "Pens", "3"));
        s.Get("detail_all.aspx");
        Assert.Contains("Paper in Carol Paper 20 View Edit", s.Text);
        Assert.Contains("Pens out Eve Pens 3 View Edit", s.Text);
        // Both kinds share one list: a put-in quantity fills one column and a take-out quantity
        // the next, with &nbsp; in the unused cell.
        Assert.Contains("<td>20</td><td>&nbsp;</td>", s.Body);
        Assert.Contains("<td>&nbsp;</td><td>3</td>", s.Body);
        // A keyword of Pens keeps only matching rows, so the Paper put-in drops out.
        s.Post(Site.Form("Keyword", "Pens"), "Go");
        Assert.DoesNotContain("Paper in", s.Text);
        Assert.Contains("Pens out", s.Text);
    }

    [Fact]
    public void ConsumptionTotalsTakeOutsPerStaffForAnItemAndPerItemForAStaffMember()
    {
        Site s = Dept();
        Insert(table, 100400, "Paper in", Move("2025-03-01", "Eve", "Paper", "20"));
        Insert(table, 100401, "Paper for Eve", Move("2025-03-02", "Eve", "Paper", "5"));
        Insert(table, 100401, "Pens for Eve", Move("2025-03-02", "Eve", "Pens", "3"));
        Insert(table, 100401, "Pens for Carol", Move("2025-03-03", "Carol", "Pens", "4"));
        s.Get("statistics_item.aspx");
        // With no group chosen, take-outs are summed per staff member over every item: Eve 5 + 3 =
        // 8 and Carol 4. The 20 put in under Eve's name is not counted.
        Assert.Contains("Staff Number Carol 4 Eve 8", s.Text);
        s.Post(Site.Form("Group", "Pens"), "Go");
        // Grouping by Pens counts only Pens take-outs, so Eve falls to 3.
        Assert.Contains("Staff Number Carol 4 Eve 3", s.Text);
        s.Get("statistics_staff.aspx");
        s.Post(Site.Form("Group", "Eve"), "Go");
        // Eve's per-staff totals list each item she took out, Paper 5 and Pens 3, with her name in
        // the NM label.
        Assert.Equal("Eve", Label(s, "NM"));
        Assert.Contains("Item Number Paper 5 Pens 3", s.Text);
    }

    [Fact]
    public void OptionsNameTheHrDepartmentWhoseStaffTheLookupFinds()
    {
        // The staff records live in a second department's table, and options.aspx must name that
        // department before lookups and codes resolve against it.
        string hr = Site.Unique("HR");
        Site.InDepartment("Stationery", hr);
        Insert("[Stationery " + hr + "]", 100500, "Dan Smith", "<H_R_S>E07</H_R_S><G_N>Dan</G_N><S_N>Smith</S_N>");
        string eve = Insert("[Stationery " + hr + "]", 100500, "Eve Jones", "<H_R_S>E08</H_R_S><G_N>Eve</G_N><S_N>Jones</S_N>");
        Site s = Dept();
        s.Get("options.aspx");
        // A department that does not exist is refused with "Wrong department.", while a path to
        // the HR department is saved.
        s.Post(Site.Form("Staff", "Stationery/Nowhere"), "Submit");
        Assert.Equal("Wrong department.", Label(s, "Msg"));
        s.Post(Site.Form("Staff", "Stationery/" + hr), "Submit");
        Assert.Equal("Saved.", Label(s, "Msg"));

        // The keyword Jones matches only Eve's record, shown as ID, code, given name and surname.
        // Its Select link hands that ID to the parent window as returnValue.
        s.Get("lookup.aspx?keyword=Jones");
        Assert.Contains(eve + " E08 Eve Jones Select", s.Text);
        Assert.DoesNotContain("Dan", s.Text);
        Assert.Contains("window.parent.returnValue='" + eve + "'", WebUtility.HtmlDecode(s.Body));
        s.Get("take_out.add.aspx");
        // Posting a record ID in sf_id1 with Lookup fills Staff from that record. A code in
        // StaffID1 with Go still finds Dan in the HR table.
        s.Post(Site.Form("sf_id1", eve), "Lookup");
        Assert.Equal("Eve Jones", s.Fields()["Staff"]);
        s.Post(Site.Form("StaffID1", "E07"), "Go");
        Assert.Equal("Dan Smith", s.Fields()["Staff"]);
    }
}
