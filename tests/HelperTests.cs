/*
 * Calls the helpers that IXRANEX.base1 gives every page directly on an inheriting test class, with
 * no web request: XML items in a document, rights-list matching, date ids, month and
 * financial-year bounds, text column sums and the pick script of a lookup grid.
 */
using System;
using System.Xml;
using Xunit;

// IXRANEX's own rules that every module's pages rest on, reached through a page class.
public class HelperTests : IXRANEX.base1
{
    XmlDocument Doc()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<root></root>");
        return doc;
    }

    [Fact]
    public void XmlItemsKeepMarkupCharactersAsText()
    {
        XmlDocument doc = Doc();
        AddItem(doc, "T_T", "a<b & 'c'");
        // AddItem stores the value as text, so markup characters come back unchanged; a name never
        // added reads back as the empty string.
        Assert.Equal("a<b & 'c'", GetItem(doc, "T_T"));
        Assert.Equal("", GetItem(doc, "N_O"));
        ModifyItem(doc, "T_T", "x &amp; y");
        Assert.Equal("x & y", GetItem(doc, "T_T"));
        // ModifyItem leaves an absent name absent; only ModifyAddItem, two lines down, creates it.
        ModifyItem(doc, "N_O", "z");
        Assert.Equal("", GetItem(doc, "N_O"));
        ModifyAddItem(doc, "N_O", "1<2");
        Assert.Equal("1<2", GetItem(doc, "N_O"));
    }

    [Fact]
    public void RightListsMatchCategoryAndDepartment()
    {
        // IsIn matches the space-joined pair against slash-joined entries split on commas and line
        // breaks; neither a wildcard nor an entry written with a space matches.
        Assert.True(IsIn("Cat Dep", "Other/X,\r\nCat/Dep"));
        Assert.False(IsIn("Cat Dep", "Cat/*"));
        Assert.False(IsIn("Cat Dep", "Cat Dep"));
        Assert.True(is_in("Cat", "Dep", "Cat/*"));
        Assert.True(is_in("Cat", "Dep", "A/B,Cat/Dep"));
        Assert.False(is_in("Cat", "Dep", "Cat/Other,*/Dep"));
        Assert.False(is_in("Cat", "Dep", "-"));
    }

    [Fact]
    public void DateIdsRoundTrip()
    {
        Assert.Equal("20240305", date_to_id(new DateTime(2024, 3, 5).ToString()));
        Assert.Equal(new DateTime(2024, 3, 5).ToLongDateString(), id_to_date("20240305"));
    }

    [Fact]
    public void FinancialYearAndMonthBounds()
    {
        int month = DateTime.Now.Month, year = DateTime.Now.Year;
        // The year turns at the month given, counted from today: with today in month 6, month 6
        // gives this year and month 7 the year before.
        Assert.Equal(year, get_current_financial_year(month));
        Assert.Equal(year - 1, get_current_financial_year(month + 1));
        Assert.Equal(new DateTime(2024, 2, 1), month_begin(new DateTime(2024, 2, 17, 8, 0, 0)));
        Assert.Equal(new DateTime(2024, 3, 1).AddTicks(-1), month_end(new DateTime(2024, 2, 17)));
    }

    [Fact]
    public void FieldSumReadsTextValuesAndSkipsEmptyOnes()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("SubTotal", typeof(string));
        dt.Rows.Add("1.5"); dt.Rows.Add(""); dt.Rows.Add("2");
        // Cells are parsed from text and the empty one is skipped, so 1.5 + 2 gives 3.5; a column
        // the table lacks sums to 0.
        Assert.Equal(3.5, field_sum(dt, "SubTotal"));
        Assert.Equal(0, field_sum(dt, "Missing"));
    }

    [Fact]
    public void LookupPickHandsBackTheCellTextAsAScriptString()
    {
        var item = new System.Web.UI.WebControls.DataGridItem(0, 0, System.Web.UI.WebControls.ListItemType.Item);
        item.Cells.Add(new System.Web.UI.WebControls.TableCell { Text = "O'Neil" });
        var pick = new System.Web.UI.WebControls.TableCell();
        pick.Controls.Add(new System.Web.UI.WebControls.LinkButton());
        item.Cells.Add(pick);
        Item_Bound_r(null, new System.Web.UI.WebControls.DataGridItemEventArgs(item));
        Assert.Contains("returnValue='O\\u0027Neil';", ((System.Web.UI.WebControls.LinkButton)pick.Controls[0]).Attributes["onclick"]);
    }
}
