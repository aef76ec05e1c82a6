/*
 * Covers five kinds of monitoring view, each with its own add, modify and view pages: realtime
 * data panels and trends, and historical tables, trends and event logs. All tests share one
 * department, so Fresh first empties its table and the seeded VM_Data rows. Views are made either
 * through the add pages or by Record inserting the encoded XML directly, then checked in the
 * stored XML, in the page text and in the script variables the page writes. Clerk signs in as a
 * new user whose Modify right decides whether changes are offered.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

// 016_VmMonitoringControl: monitoring views in a department of their own, emptied before each test;
// the logged data the historical views read are VM_Data (and VM_Data_Tests) rows of IDs 91501 and 91502.
public class MonitoringControlTests
{
    const string App = "applications/MonitoringControl/";
    /// <summary>
    /// Both end in a space so that a time can be appended to form a timestamp.
    /// </summary>
    static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd "), Yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd ");

    static Site Fresh()
    {
        Site s = Site.InDepartment("Monitoring", "Tests");
        // Every test here shares this department, so its views and the two data IDs are cleared
        // each time.
        Site.Scalar("delete from [Monitoring Tests]");
        Site.Scalar("delete from VM_Data where ID in (91501, 91502)");
        return s;
    }

    static Site Open(Site s, string page) { s.Get(Site.Root + App + page); return s; }

    static string Add(Site s, string kind, params string[] kv)
    {
        Open(s, kind + "/main.add.aspx").Post(Site.Form(kv), "Add");
        Assert.Contains("Added.", s.Text);
        // infoid is the new record's ID, read from the page after the add.
        return s.Fields()["infoid"];
    }

    /// <summary>
    /// Decoding once gives plain XML to search for tags.
    /// </summary>
    static string Info(string id) { return WebUtility.HtmlDecode((string)Site.Scalar("select Information from [Monitoring Tests] where ID=" + id)); }

    // A view put straight into the department's table, as the add pages store it; returns its ID.
    static string Record(int pid, string title, string items)
    {
        // Group is left empty; the ID is read back by title, so titles within a test must be
        // unique.
        Site.Scalar("insert into [Monitoring Tests] (Title, PID, [Group], Information) values ('" + title + "', " + pid + ", '', '"
            + WebUtility.HtmlEncode("<root>" + items + "</root>") + "')");
        return Site.Scalar("select ID from [Monitoring Tests] where Title='" + title + "'").ToString();
    }

    /// <summary>
    /// Values go in table order: ID, Date_Time, Data.
    /// </summary>
    static void Data(int id, string time, double v) { Site.Scalar("insert into VM_Data values (" + id + ", '" + time + "', " + v + ")"); }

    static void LogData()
    {
        Data(91501, Today + "08:00:00", 21.5); Data(91501, Today + "09:30:00", 22.25);
        // Two 91501 values today, one 91502 value today and one 91501 value yesterday.
        Data(91502, Today + "08:00:00", 1.0125); Data(91501, Yesterday + "12:00:00", 19);
    }

    static Site Clerk(string modify)
    {
        string name = Site.Unique("watch");
        // Read and Post rights are '*' and Super is '-', while Modify comes from the caller.
        Site.Scalar("insert into VM_User(Username, [Password], SameAs, [Read], [Post], [Modify], [Super], [Group]) values ('" + name + "', 'pw', '', '*', '*', '" + modify + "', '-', '')");
        Site c = Site.SignedIn(name, "pw");
        // The banner query names Monitoring/Tests, the department the clerk's pages then use.
        c.Get(Site.Root + "applications/InformationCenter/frame/banner.aspx?a=Monitoring&b=Tests");
        return c;
    }

    [Fact]
    public void RealtimeDataPanelIsDefinedModifiedAndDeleted()
    {
        Site s = Fresh();
        // IOParam lines read controller;point;type;precision;description, matching the view's
        // column headings.
        string id = Add(s, "realtime_data", "Title", "Boiler", "ServerPort", "5000", "ScanTime", "1000", "IOParam", "1;10;AI;2;Temp", "PWE", "ee");
        Assert.Contains("<S_P>5000</S_P>", Info(id));
        Assert.Contains("<I_O>1;10;AI;2;Temp</I_O>", Info(id));
        Assert.Equal(101300, Site.Scalar("select PID from [Monitoring Tests] where ID=" + id));
        Open(s, "realtime_data/main.add.aspx").Post(Site.Form("Title", "Boiler"), "Add");
        Assert.Contains("This title is already used.", s.Text);

        Site c = Clerk("*");
        // Without a PW matching the stored PWE the form comes up empty; with PW=ee it is filled.
        Assert.Equal("", Open(c, "realtime_data/main.modify.aspx?ID=" + id).Fields()["ServerPort"]);
        Assert.Equal("1000", Open(c, "realtime_data/main.modify.aspx?ID=" + id + "&PW=ee").Fields()["ScanTime"]);
        c.Post(Site.Form("ScanTime", "500"), "Modify");
        Assert.Contains("Saved.", c.Text);
        Assert.Contains("<S_T>500</S_T>", Info(id));
        c.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from [Monitoring Tests]"));

        // One hundred stored records make the next add fail.
        for (int i = 0; i < 100; i++) Record(101300, "Filler" + i, "");
        Open(s, "realtime_data/main.add.aspx").Post(Site.Form("Title", "One too many"), "Add");
        Assert.Contains("at most 100 records", s.Text);
    }

    [Fact]
    public void RealtimeDataPanelShowsOneRowPerValidLine()
    {
        Site s = Fresh();
        // Of the five lines, the empty one and the one with only two fields are dropped, leaving
        // three rows numbered 1 to 3.
        string id = Record(101300, "Boiler", "<S_P>5000</S_P><S_T>1000</S_T><I_O>1;10;AI;2;Temp\n\nbad;line\n1;11;DO;0;Pump\n2;3;AO;1;Valve\n</I_O>");
        Open(s, "realtime_data/main.aspx?ID=" + id);
        Assert.Contains("ID Value Edit Description Controller Point Type Precision 1 0 Temp 1 10 AI 2 2 Pump 1 11 DO 0 3 0 Valve 2 3 AO 1", s.Text);
        // Outputs are counted apart from rows: the DO line is OUT_1 with images, and the AO line
        // is OUT_2 with a text box.
        Assert.Contains("<td><img id=IN_1 src=../images/off.gif></td><td><img id=OUT_1 ", s.Body);
        Assert.Contains("<input Type=Text size=5 id=OUT_2>", s.Body);
        // Script arrays are indexed from 0 in row order.
        Assert.Contains("Select=1;GroupName='Boiler';PageIndex=0;N=3;Step=1000;ServerPort=5000;Controller=new Array();Controller[0]='1';Controller[1]='1';Controller[2]='2';", s.Body);
        Assert.Contains("Type[1]='DO';Type[2]='AO';Precision=new Array();Precision[0]=2;Precision[1]=0;Precision[2]=1;</Script>", s.Body);
    }

    [Fact]
    public void RealtimeTrendIsDefinedAndModified()
    {
        Site s = Fresh();
        string id = Add(s, "realtime_trend", "Title", "Furnace", "ServerPort", "5001", "ScanTime", "2000", "YMax", "100", "YMin", "0",
            "YFormat", "F1", "XFormat", "HH:mm", "IOParam", "1;10;0xFF0000;Heat");
        Assert.Equal(101301, Site.Scalar("select PID from [Monitoring Tests] where ID=" + id));
        Open(s, "realtime_trend/main.modify.aspx?ID=" + id);
        Assert.Equal("F1", s.Fields()["YFormat"]);
        s.Post(Site.Form("YMax", "80"), "Modify");
        Assert.Contains("Saved.", s.Text);
        Assert.Contains("<Y_1>80</Y_1>", Info(id));
        Assert.Contains("<X_F>HH:mm</X_F>", Info(id));
    }

    [Fact]
    public void RealtimeTrendShowsItsLines()
    {
        Site s = Fresh();
        string id = Record(101301, "Furnace", "<S_P>5001</S_P><S_T>2000</S_T><Y_1>100</Y_1><Y_2>x</Y_2><Y_F>F1</Y_F><X_F>HH:mm</X_F><I_O>1;10;0xFF0000;Heat\n\n1;12;0x00FF00;Flow\n</I_O>");
        Open(s, "realtime_trend/main.aspx?ID=" + id);
        Assert.Contains("<font color=#FF0000>1 Heat</font><br><font color=#00FF00>2 Flow</font><br>", s.Body);
        // Y_2 holds x, not a number, so min falls back to -10 while max takes Y_1.
        Assert.Contains("GroupName='Furnace';Lines=2;Step=2000;ServerPort=5001;max=100;min=-10;YFormat='F1';XFormat='HH:mm';", s.Body);
        Assert.Contains("Point[1]='12';Colors=new Array();Colors[0]=0xFF0000;Colors[1]=0x00FF00;R=new Array();R[0]=0;R[1]=0;</Script>", s.Body);
    }

    [Fact]
    public void TitleWithAnApostropheStaysOneScriptString()
    {
        Site s = Fresh();
        string d = Add(s, "realtime_data", "Title", "Smith's boiler", "ServerPort", "5000", "ScanTime", "1000", "IOParam", "1;10;AI;2;Temp");
        string t = Add(s, "realtime_trend", "Title", "Smith's oven", "ServerPort", "5001", "ScanTime", "2000", "IOParam", "1;10;0xFF0000;Heat");
        Assert.Contains("GroupName='Smith\\u0027s boiler';", Open(s, "realtime_data/main.aspx?ID=" + d).Body);
        Assert.Contains("GroupName='Smith\\u0027s oven';", Open(s, "realtime_trend/main.aspx?ID=" + t).Body);
    }

    [Fact]
    public void HistoricalViewsAreDefinedAndModified()
    {
        Site s = Fresh();
        string d = Add(s, "historical_data", "Title", "Table", "DBTable", "VM_Data", "TFormat", "{0:HH:mm}", "IOParam", "91501;Temp;{0:F1}");
        string t = Add(s, "historical_trend", "Title", "Trend", "DBTable", "VM_Data", "XFormat2", "dd/MM", "IOParam", "91501;0xFF0000;Temp");
        string e = Add(s, "historical_event", "Title", "Events", "DBTable", "VM_Data", "TFormat", "{0:T}", "IOParam", "91501;Temp");
        // Each kind stores its own PID, and the sum shows exactly one of each.
        Assert.Equal(101302 + 101303 + 101304L, Site.Scalar("select sum(PID) from [Monitoring Tests]"));
        Assert.Contains("<T_F>{0:HH:mm}</T_F>", Info(d));
        Assert.Contains("<X_2>dd/MM</X_2>", Info(t));
        Assert.Equal("{0:T}", Open(s, "historical_event/main.modify.aspx?ID=" + e).Fields()["TFormat"]);
        Assert.Equal("dd/MM", Open(s, "historical_trend/main.modify.aspx?ID=" + t).Fields()["XFormat2"]);
        Open(s, "historical_data/main.modify.aspx?ID=" + d).Post(Site.Form("DBTable", "VM_Data2"), "Modify");
        Assert.Contains("<D_B>VM_Data2</D_B>", Info(d));
    }

    [Fact]
    public void HistoricalDataTableJoinsTheItemsByTime()
    {
        Site s = Fresh();
        LogData();
        string id = Record(101302, "Table", "<D_B>VM_Data</D_B><T_F>{0:HH:mm}</T_F><I_O>91501;Temp;{0:F1}\n91502;Temp;{0:F3}</I_O>");
        Open(s, "historical_data/main.aspx?ID=" + id);
        // Values follow each line's format, so 1.0125 at F3 gives 1.013 and 22.25 at F1 gives
        // 22.3; rows join by time, and an item with no value at that time shows &nbsp;.
        Assert.EndsWith("Date Time Temp Temp 08:00 21.5 1.013 09:30 22.3", s.Text);
        Assert.Contains("<td>22.3</td><td>&nbsp;</td>", s.Body);
        // Yesterday shows the previous day alone; All shows every day, oldest first.
        s.Post(null, "Yesterday");
        Assert.EndsWith("Date Time Temp Temp 12:00 19.0", s.Text);
        s.Post(null, "All");
        Assert.EndsWith("Temp 12:00 19.0 08:00 21.5 1.013 09:30 22.3", s.Text);
    }

    [Fact]
    public void HistoricalTrendTakesMinAndMaxPerPosition()
    {
        Site s = Fresh();
        // The two 91501 values half a minute apart land on one x position.
        Data(91501, Today + "08:00:00", 2); Data(91501, Today + "08:00:30", 5); Data(91501, Today + "12:00:00", 3);
        Data(91502, Today + "08:00:00", 1); Data(91501, Yesterday + "12:00:00", 4);
        string id = Record(101303, "Trend", "<D_B>VM_Data</D_B><Y_1>50</Y_1><Y_2>0</Y_2><Y_F>F0</Y_F><X_F>HH:mm</X_F><X_2>dd/MM</X_2><I_O>91501;0xFF0000;Temp\n91502;0x0000FF;Press</I_O>");
        Open(s, "historical_trend/main.aspx?ID=" + id);
        Assert.Contains("<font color=#FF0000>1 Temp</font><br><font color=#0000FF>2 Press</font><br>", s.Body);
        // xy0 lists x positions and xy1 gives min and max per position: 2 and 5 at 08:00, then 3
        // twice at 12:00; xy2 is the 91502 line.
        Assert.Contains("xy0='199,299';xy1='2.00,5.00,3.00,3.00';xy2='1.00,1.00';", s.Body);
        // The default window runs from today's midnight to the next midnight.
        Assert.Contains("Lines=2;ymax=50;ymin=0;YFormat='F0';XFormat='HH:mm';xmin=" + DateTime.Today.ToString("yyyyMMdd") + "000000;xmax="
            + DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "000000;color0=0xFF0000;color1=0x0000FF;", s.Body);
        s.Post(null, "Last3");
        // Last3 widens the window to three days, adding yesterday's 4 as a first pair, and the
        // axis switches to the X_2 format.
        Assert.Contains("xy1='4.00,4.00,2.00,5.00,3.00,3.00';", s.Body);
        Assert.Contains("XFormat='dd/MM';", s.Body);
    }

    [Fact]
    public void HistoricalEventLogListsEveryValue()
    {
        Site s = Fresh();
        LogData();
        string id = Record(101304, "Events", "<D_B>VM_Data</D_B><T_F>{0:HH:mm:ss}</T_F><I_O>91501;Temp\n91502;Press</I_O>");
        Open(s, "historical_event/main.aspx?ID=" + id);
        // Values appear unformatted, one row each, with 91501 before 91502.
        Assert.EndsWith("Date Time Data Description 08:00:00 21.5 Temp 09:30:00 22.25 Temp 08:00:00 1.0125 Press", s.Text);
        s.Post(null, "Yesterday");
        Assert.EndsWith("Date Time Data Description 12:00:00 19 Temp", s.Text);
    }

    [Fact]
    public void HistoricalViewsReadTheTableTheyName()
    {
        Site s = Fresh();
        // A second table with the same three columns, named in D_B.
        Site.Scalar("create table if not exists VM_Data_Tests (ID INT, Date_Time DATETIME, Data DOUBLE)");
        Site.Scalar("delete from VM_Data_Tests");
        Site.Scalar("insert into VM_Data_Tests values (91501, '" + Today + "08:00:00', 7.5)");
        Open(s, "historical_data/main.aspx?ID=" + Record(101302, "Table", "<D_B>VM_Data_Tests</D_B><T_F>{0:HH:mm}</T_F><I_O>91501;Temp;{0:F1}</I_O>"));
        Assert.EndsWith("Date Time Temp 08:00 7.5", s.Text);
        Open(s, "historical_event/main.aspx?ID=" + Record(101304, "Events", "<D_B>VM_Data_Tests</D_B><T_F>{0:HH:mm:ss}</T_F><I_O>91501;Temp</I_O>"));
        Assert.EndsWith("Date Time Data Description 08:00:00 7.5 Temp", s.Text);
        Open(s, "historical_trend/main.aspx?ID=" + Record(101303, "Trend", "<D_B>VM_Data_Tests</D_B><I_O>91501;0xFF0000;Temp</I_O>"));
        // A trend naming only its table and items still plots, with 7.5 shown as both min and max.
        Assert.Contains("xy1='7.50,7.50';", s.Body);
    }

    [Fact]
    public void HistoricalViewsWithoutItemsOpen()
    {
        Site s = Fresh();
        foreach (string kind in new[] { "historical_data", "historical_event", "historical_trend" })
        {
            // A view with an empty IOParam still opens, showing its title and the From heading.
            string id = Add(s, kind, "Title", "Empty " + kind, "DBTable", "VM_Data", "IOParam", "");
            Assert.Contains(" Empty " + kind + " From ", Open(s, kind + "/main.aspx?ID=" + id).Text);
        }
    }

    [Fact]
    public void OverviewsListSortAndOpenTheViews()
    {
        Site s = Fresh();
        string b = Record(101300, "Boiler", "<S_P>5000</S_P><S_T>1000</S_T>");
        string a = Record(101300, "Alpha", "<S_P>6000</S_P><S_T>200</S_T>");
        Record(101304, "Events", "<T_F>{0:T}</T_F>");
        // BusinessName shows on the overview pages.
        Open(s, "information.aspx").Post(Site.Form("BusinessName", "Plant One"), "Submit");
        Open(s, "all/realtime_data.aspx");
        Assert.Contains("Plant One", s.Text);
        Assert.Contains(a + " Alpha 6000 200 View Edit " + b + " Boiler 5000 1000 View Edit", s.Text);
        // Clicking the Title heading in the header row reverses the order of the two views.
        s.Click("ID", "Title");
        Assert.Contains(b + " Boiler 5000 1000 View Edit " + a + " Alpha", s.Text);
        // The keyword keeps only titles that contain it.
        s.Post(Site.Form("Keyword", "Alp"), "Go");
        Assert.DoesNotContain("Boiler", s.Text);
        s.Click(a, "View");
        Assert.EndsWith(App + "realtime_data/main.aspx?ID=" + a, s.Url.PathAndQuery);
        Open(s, "all/historical_event.aspx").Click(Site.Scalar("select ID from [Monitoring Tests] where Title='Events'").ToString(), "Edit");
        Assert.Contains(App + "historical_event/main.modify.aspx?ID=", s.Url.PathAndQuery);

        // A clerk whose Modify right is '-' still sees View links but no Edit links.
        Site c = Clerk("-");
        Open(c, "all/realtime_data.aspx");
        Assert.Contains(b + " Boiler 5000 1000 View", c.Text);
        Assert.DoesNotContain("Edit", c.Text);
    }
}
