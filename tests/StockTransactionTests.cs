/*
 * Checks the stock pages of the running site, each test in a fresh department from Dept, which
 * also sets the table field that Trade writes to. Trade stores an encoded trade record directly
 * and returns its ID, so the view, modify, report and holdings pages are checked against known
 * rows. The add pages are checked by reading back what they stored. Buys are expected under PID
 * 100700 and sells under 100701.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// 024_VmStockTransaction: buys and sells, the trade reports and the holdings.
public class StockTransactionTests
{
    const string App = "applications/StockTransaction/";
    string table;

    Site Dept()
    {
        string dep = Site.Unique("Stk");
        table = "[Stock " + dep + "]";
        Site s = Site.InDepartment("Stock", dep);
        s.Url = new System.Uri(Site.Root + App);
        return s;
    }

    /// <summary>
    /// Stores one trade in the current table, HTML-encoded inside a root element, with the stock
    /// name set to the symbol plus " Ltd". Returns the new row's ID, taken as the largest ID.
    /// </summary>
    string Trade(int pid, string title, string date, string symbol, string price, string qty, string expense)
    {
        string tags = "<D_T>" + date + "</D_T><S_Y>" + symbol + "</S_Y><S_T>" + symbol + " Ltd</S_T><P_R>" + price
            + "</P_R><Q_U>" + qty + "</Q_U><E_X>" + expense + "</E_X><O_I></O_I>";
        Site.Scalar("insert into " + table + " (PID, Title, Information, [DateTime]) values (" + pid + ", '" + title + "', '"
            + WebUtility.HtmlEncode("<root>" + tags + "</root>") + "', '2025-03-01')");
        return Site.Scalar("select max(ID) from " + table).ToString();
    }

    static string Label(Site s, string id) { return Regex.Match(s.Body, "id=\"" + id + "\">([^<]*)<").Groups[1].Value; }

    [Fact]
    public void BuyAndSellAreRecorded()
    {
        Site s = Dept();
        s.Get("buy.add.aspx");
        // A new buy starts with the price shown as 0.00.
        Assert.Equal("0.00", s.Fields()["Price"]);
        s.Post(Site.Form("Title", "IBM buy", "Symbol", "IBM", "StockName", "IBM Corp", "Price", "10", "Quantity", "100", "Expense", "5"), "Add");
        Assert.Equal("Added.", Label(s, "Msg"));
        s.Get("sell.add.aspx");
        // A sell that reuses the buy's title is refused. Posting again with only a new title
        // succeeds, with the other fields kept from the refused post, as the stored P_R of 12
        // shows.
        s.Post(Site.Form("Title", "IBM buy", "Symbol", "IBM", "Price", "12", "Quantity", "40"), "Add");
        Assert.Equal("This title is already used.", Label(s, "Msg"));
        s.Post(Site.Form("Title", "IBM sell"), "Add");
        Assert.Contains("&lt;Q_U&gt;100&lt;/Q_U&gt;", (string)Site.Scalar("select Information from " + table + " where PID=100700"));
        Assert.Contains("&lt;P_R&gt;12&lt;/P_R&gt;", (string)Site.Scalar("select Information from " + table + " where PID=100701"));
    }

    [Fact]
    public void TradeIsViewedModifiedWithItsDateAndDeleted()
    {
        Site s = Dept();
        string buy = Trade(100700, "IBM buy", "2025-03-05", "IBM", "10", "100", "5");
        string sell = Trade(100701, "IBM sell", "2025-03-06", "IBM", "12", "40", "5");
        s.Get("buy.aspx?ID=" + buy);
        Assert.Equal("2025-03-05", s.Fields()["DT"]);
        Assert.Equal("IBM", s.Fields()["Symbol"]);
        s.Get("buy.modify.aspx?ID=" + buy);
        // The modify page splits the date into DA3 year, DA2 month and DA1 day, without leading
        // zeros.
        Assert.Equal("2025 3 5", s.Fields()["DA3"] + " " + s.Fields()["DA2"] + " " + s.Fields()["DA1"]);
        s.Post(Site.Form("Quantity", "50", "DA1", "7"), "Modify");
        string info = (string)Site.Scalar("select Information from " + table + " where ID=" + buy);
        Assert.Contains("&lt;Q_U&gt;50&lt;/Q_U&gt;", info);
        // Changing only the day to 7 must store a date of March 7. The pattern accepts the day
        // before or after the month name, with or without a leading zero.
        Assert.Matches("March 0?7|0?7 March", info);
        s.Get("sell.modify.aspx?ID=" + sell);
        s.Post(null, "Delete");
        Assert.Equal(0L, Site.Scalar("select count(*) from " + table + " where ID=" + sell));
    }

    [Fact]
    public void ReportsSumBuysSellsAndTheirSignedTotal()
    {
        Site s = Dept();
        // Buy total: IBM 10 × 100 + 5 = 1005, plus 1.00 for ACME, whose quantity "ten" is read as
        // 0 so only its expense counts, giving 1006.00. The sell gives 12 × 40 − 5 = 475.00.
        Trade(100700, "IBM buy", "2025-03-01", "IBM", "10", "100", "5");
        Trade(100701, "IBM sell", "2025-03-02", "IBM", "12", "40", "5");
        Trade(100700, "ACME buy", "2025-03-03", "ACME", "2.5", "ten", "1");
        s.Get("detail_buy.aspx");
        Assert.Equal("1006.00", Label(s, "Total"));
        Assert.Contains("ACME ACME Ltd 2.50 0 1.00 1.00", s.Text);
        s.Get("detail_sell.aspx");
        Assert.Equal("475.00", Label(s, "Total"));
        s.Get("detail_all.aspx");
        // The combined report signs buys as negative, so −1006.00 + 475.00 = −531.00, and each buy
        // row shows a negative price and amount.
        Assert.Equal("-1006.00 475.00 -531.00", Label(s, "Buying") + " " + Label(s, "Selling") + " " + Label(s, "Total"));
        Assert.Contains("IBM IBM Ltd -10.00 100 5.00 -1005.00", s.Text);
    }

    [Fact]
    public void HoldingsNetEachSymbolAndLeaveOutClosedOnes()
    {
        Site s = Dept();
        // IBM nets 100 − 40 = 60 shares at a cost of 1005 − 475 = 530.00. XYZ nets to zero shares
        // and is left out of both the list and the total.
        Trade(100700, "IBM buy", "2025-03-01", "IBM", "10", "100", "5");
        Trade(100701, "IBM sell", "2025-03-02", "IBM", "12", "40", "5");
        Trade(100700, "XYZ buy", "2025-03-03", "XYZ", "3", "10", "0");
        Trade(100701, "XYZ sell", "2025-03-04", "XYZ", "4", "10", "0");
        s.Get("onhand.aspx");
        Assert.Contains("IBM IBM Ltd 60 530.00", s.Text);
        Assert.DoesNotContain("XYZ", s.Text);
        Assert.Equal("530.00", Label(s, "Total"));
    }
}
