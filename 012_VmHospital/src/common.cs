/*
 * Builds, edits and shows records that hold a person's name, sex, date of birth, address, phone,
 * start and end times and a bed number. Each record is one row in a table named by the second
 * ';'-separated part of the signed-in user's name. Title and Keyword have their own columns, while
 * the person fields are packed into the Information column as blocks: a bracketed header line
 * followed by its value. Add_Load or Modify_Load fills the drop-down lists, and OnAdd or OnModify
 * reads them back through GetDateTime, builds the block text and passes it to WriteData.
 * Modify_Load and Detail_Load split the stored text back into fields with GetName and GetValue.
 * Every control is looked up by ID on each call, so the page must carry all the IDs these methods
 * use.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace VmHospital
{
    /// <summary>
    /// Extends common0, whose get_date, GetTable, GetCnn and tb_existed are called here;
    /// FindControl, Request, User and Application also come through that base chain.
    /// </summary>
    public class common:common0
    {
        /// <summary>
        /// Always offers 1–31 whatever the month; GetDateTime takes a choice such as 31 with month 2
        /// as the month's last day.
        /// </summary>
        protected void DayList(DropDownList List)
        {
            // Values are unpadded ("1", not "01"), so SetTime can select them with
            // T.Day.ToString().
            ArrayList I = new ArrayList();
            for (int i = 1; i <= 31; i++) I.Add(i.ToString());
            List.DataSource = I;
            List.DataBind();
        }
        /// <summary>
        /// Unpadded "1" to "12", so the values match T.Month.ToString() in SetTime.
        /// </summary>
        protected void MonthList(DropDownList List)
        {
            ArrayList I = new ArrayList();
            for (int i = 1; i <= 12; i++) I.Add(i.ToString());
            List.DataSource = I;
            List.DataBind();
        }
        protected void DayList2(DropDownList List)
        {
            ArrayList I = new ArrayList();
            for (int i = 1; i <= 31; i++) I.Add(i.ToString());
            List.DataSource = I;
            List.DataBind();
            // Preselects today's day; the value matches an item because both are unpadded day
            // numbers.
            int d = DateTime.Today.Day;
            List.SelectedValue = d.ToString();
        }
        protected void MonthList2(DropDownList List)
        {
            ArrayList I = new ArrayList();
            for (int i = 1; i <= 12; i++) I.Add(i.ToString());
            List.DataSource = I;
            List.DataBind();
            int d = DateTime.Today.Month;
            List.SelectedValue = d.ToString();
        }
        /// <summary>
        /// Newest first, with N+1 entries. If the current year is Y, then N = 100 gives Y down to
        /// Y-100, and the first entry, Y, is selected until something else is chosen.
        /// </summary>
        protected void YearList(DropDownList List, int N)
        {
            int y = DateTime.Today.Year;
            ArrayList L = new ArrayList();
            for (int i = 0; i < N+1; i++) L.Add((y - i).ToString());
            List.DataSource = L;
            List.DataBind();
        }
        /// <summary>
        /// Inclusive on both ends, so (0, 23) gives 24 hour values; the list is empty when N1 &gt;
        /// N2.
        /// </summary>
        protected void NumList(DropDownList List, int N1,int N2)
        {
            ArrayList I = new ArrayList();
            for (int i = N1; i <= N2; i++) I.Add(i.ToString());
            List.DataSource = I;
            List.DataBind();
        }
        /// <summary>
        /// Counts forward from the current year, Y to Y+N; a stored year before Y is missing until
        /// the five-list SetTime inserts it.
        /// </summary>
        protected void YearList2(DropDownList List, int N)
        {
            int y = DateTime.Today.Year;
            ArrayList L = new ArrayList();
            for (int i = 0; i < N + 1; i++) L.Add((y +i).ToString());
            List.DataSource = L;
            List.DataBind();
        }
        protected void YearList3(DropDownList List, int N1, int N2)
        {
            // Starts N1 years ahead and lists N1+N2 years downward. With N1 = 2 and N2 = 3 that is
            // Y+2 down to Y-2, so the current year appears only when N2 is at least 1.
            int y = DateTime.Today.Year+N1;
            ArrayList L = new ArrayList();
            for (int i = 0; i < N1+N2; i++) L.Add((y - i).ToString());
            List.DataSource = L;
            List.DataBind();
            List.SelectedValue = DateTime.Today.Year.ToString();
        }
        /// <summary>
        /// A day past the month's end, such as 30 in month 2, becomes the month's last day; int.Parse
        /// throws if nothing is selected.
        /// </summary>
        protected DateTime GetDateTime(DropDownList Year, DropDownList Month, DropDownList Day)
        {
            // Only the three control IDs reach get_date; no selection is read in this method.
            return get_date(Year.ID, Month.ID, Day.ID);
        }
        protected DateTime GetDateTime(DropDownList Year, DropDownList Month, DropDownList Day, DropDownList Hour, DropDownList Minute)
        {
            // Hour and minute are added on top of whatever get_date returns. They are parsed from
            // the item text, which NumList fills with "0"–"23" and "0"–"59".
            return get_date(Year.ID, Month.ID, Day.ID).AddHours(int.Parse(Hour.SelectedItem.Text)).AddMinutes(int.Parse(Minute.SelectedItem.Text));
        }
        /// <summary>
        /// Fills the lists OnAdd reads. The birth-date lists (DA*) keep their first entries: day 1,
        /// month 1 and the current year. The start (DB*) and end (DC*) lists preselect today's day
        /// and month, and their first year is the current one. Hours and minutes start at 0, and
        /// Bed at 1.
        /// </summary>
        public void Add_Load()
        {
            DropDownList D1 = (DropDownList)this.FindControl("DA1");
            DropDownList D2 = (DropDownList)this.FindControl("DA2");
            DropDownList D3 = (DropDownList)this.FindControl("DA3");
            DropDownList D4 = (DropDownList)this.FindControl("DB1");
            DropDownList D5 = (DropDownList)this.FindControl("DB2");
            DropDownList D6 = (DropDownList)this.FindControl("DB3");
            DropDownList D7 = (DropDownList)this.FindControl("DB4");
            DropDownList D8 = (DropDownList)this.FindControl("DB5");
            DropDownList D9 = (DropDownList)this.FindControl("DC1");
            DropDownList D10 = (DropDownList)this.FindControl("DC2");
            DropDownList D11 = (DropDownList)this.FindControl("DC3");
            DropDownList D12 = (DropDownList)this.FindControl("DC4");
            DropDownList D13 = (DropDownList)this.FindControl("DC5");
            DropDownList D20 = (DropDownList)this.FindControl("Bed");
            DayList(D1);
            MonthList(D2);
            YearList(D3, 100);
            DayList2(D4);
            MonthList2(D5);
            YearList2(D6, 10);
            NumList(D7, 0, 23);
            NumList(D8, 0, 59);
            DayList2(D9);
            MonthList2(D10);
            YearList2(D11, 10);
            NumList(D12, 0, 23);
            NumList(D13, 0, 59);
            // Bed numbers 1 to 8; a stored Bed value outside this range cannot be selected in
            // Modify_Load.
            NumList(D20, 1, 8);
        }
        /// <summary>
        /// Reads the form, builds the block text and inserts a new row, unless a row with the same
        /// title is already in the user's table.
        /// </summary>
        public void OnAdd()
        {
            TextBox TB0 = (TextBox)this.FindControl("Title");
            TextBox TB1 = (TextBox)this.FindControl("Surname");
            TextBox TB2 = (TextBox)this.FindControl("Givennames");
            RadioButton CB1 = (RadioButton)this.FindControl("sex2");
            TextBox TB3 =(TextBox)this.FindControl("Address");
            TextBox TB4 = (TextBox)this.FindControl("Phone");
            Label L1 = (Label)this.FindControl("Msg");

            DropDownList D1 = (DropDownList)this.FindControl("DA1");
            DropDownList D2 = (DropDownList)this.FindControl("DA2");
            DropDownList D3 = (DropDownList)this.FindControl("DA3");
            DropDownList D4 = (DropDownList)this.FindControl("DB1");
            DropDownList D5 = (DropDownList)this.FindControl("DB2");
            DropDownList D6 = (DropDownList)this.FindControl("DB3");
            DropDownList D7 = (DropDownList)this.FindControl("DB4");
            DropDownList D8 = (DropDownList)this.FindControl("DB5");
            DropDownList D9 = (DropDownList)this.FindControl("DC1");
            DropDownList D10 = (DropDownList)this.FindControl("DC2");
            DropDownList D11 = (DropDownList)this.FindControl("DC3");
            DropDownList D12 = (DropDownList)this.FindControl("DC4");
            DropDownList D13 = (DropDownList)this.FindControl("DC5");
            DropDownList D20 = (DropDownList)this.FindControl("Bed");

            // Arguments go year, month, day, the reverse of the order in which the lists were
            // found.
            DateTime T1=GetDateTime(D3, D2, D1);
            DateTime T2 = GetDateTime(D6, D5, D4, D7, D8);
            DateTime T3 = GetDateTime(D11, D10, D9, D12, D13);

            // Only the sex2 button decides: unchecked means "M".
            string SexV="M";
            if (CB1.Checked) SexV="F";
            // Each field is written as "[Header]\r\nvalue\r\n", e.g. "[Bed]\r\n3\r\n". The headers
            // must match the switch cases in Modify_Load and Detail_Load exactly.
            string txt = "";
            txt += "[Surname]\r\n";
            txt += TB1.Text + "\r\n";
            txt += "[Given Names]\r\n";
            txt += TB2.Text + "\r\n";
            txt += "[Sex]\r\n";
            txt += SexV + "\r\n";
            txt += "[Date of Birth]\r\n";
            // The full ToString() carries a time part, while OnModify stores only the long date;
            // SetTime reads either form with DateTime.Parse.
            txt += T1.ToString() + "\r\n";
            txt += "[Address]\r\n";
            txt += TB3.Text + "\r\n";
            txt += "[Phone]\r\n";
            txt += TB4.Text + "\r\n";
            txt += "[Start Time]\r\n";
            txt += T2.ToString() + "\r\n";
            txt += "[End Time]\r\n";
            txt += T3.ToString() + "\r\n";
            txt += "[Bed]\r\n";
            txt += D20.SelectedValue + "\r\n";

            OleDbConnection cnn = GetCnn();
            // The second part of the name after ';' picks the table; a name without ';' makes the
            // [1] index throw.
            string TableName = "[" + User.Identity.Name.Split(';')[1] + "]";
            // The title is compared in its HTML-encoded form because WriteData stores it encoded.
            if (tb_existed("select Title from " + TableName + " Where Title=@txt", HttpUtility.HtmlEncode(TB0.Text)))            
                L1.Text = "The title is existed in the database.";            
            else
            {
                // OleDb binds parameters by position, so the placeholder order here must match the
                // order WriteData adds them. Visit starts at 0.
                string strSQL = "insert into " + TableName + "([DateTime], Author,Title,Keyword,Link,Information,Visit) values (@DateTime, @Author, @Title,@Keyword,@Link,@Information,0)";
                WriteData(txt, strSQL, cnn);
                L1.Text = "Successfully added.";
            }
        }
        /// <summary>
        /// Fills the same lists as Add_Load, then loads the row named by the ID query value and
        /// selects the stored values.
        /// </summary>
        public void Modify_Load()
        {
            TextBox TB0 = (TextBox)this.FindControl("Title");
            TextBox TB5 = (TextBox)this.FindControl("Keyword");
            TextBox TB1 = (TextBox)this.FindControl("Surname");
            TextBox TB2 = (TextBox)this.FindControl("Givennames");
            RadioButton CB1 = (RadioButton)this.FindControl("sex2");
            TextBox TB3 = (TextBox)this.FindControl("Address");
            TextBox TB4 = (TextBox)this.FindControl("Phone");
            DropDownList D1 = (DropDownList)this.FindControl("DA1");
            DropDownList D2 = (DropDownList)this.FindControl("DA2");
            DropDownList D3 = (DropDownList)this.FindControl("DA3");
            DropDownList D4 = (DropDownList)this.FindControl("DB1");
            DropDownList D5 = (DropDownList)this.FindControl("DB2");
            DropDownList D6 = (DropDownList)this.FindControl("DB3");
            DropDownList D7 = (DropDownList)this.FindControl("DB4");
            DropDownList D8 = (DropDownList)this.FindControl("DB5");
            DropDownList D9 = (DropDownList)this.FindControl("DC1");
            DropDownList D10 = (DropDownList)this.FindControl("DC2");
            DropDownList D11 = (DropDownList)this.FindControl("DC3");
            DropDownList D12 = (DropDownList)this.FindControl("DC4");
            DropDownList D13 = (DropDownList)this.FindControl("DC5");
            DropDownList D20 = (DropDownList)this.FindControl("Bed");
            DayList(D1);
            MonthList(D2);
            YearList(D3, 100);
            DayList2(D4);
            MonthList2(D5);
            YearList2(D6, 10);
            NumList(D7, 0, 23);
            NumList(D8, 0, 59);
            DayList2(D9);
            MonthList2(D10);
            YearList2(D11, 10);
            NumList(D12, 0, 23);
            NumList(D13, 0, 59);
            NumList(D20, 1, 8);
            int idNumber;
            // A missing or non-numeric ID leaves idNumber at 0, and that 0 is what goes into the
            // WHERE clause.
            int.TryParse(Request.QueryString["ID"], out idNumber);
            string id = idNumber.ToString();
            OleDbConnection cnn = new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string TableName = "[" + User.Identity.Name.Split(';')[1] + "]";
            // id is a reformatted int, so only digits and a minus sign reach the SQL text.
            DataTable dt = GetTable("select Title,Keyword,Information from " + TableName + " Where ID=" + id, cnn);
            if (dt.Rows.Count > 0)
            {
                string txt = "";
                try
                {
                    // A null column casts to string with an InvalidCastException; each field has
                    // its own catch, so one empty column leaves only its own box unchanged.
                    TB0.Text = HttpUtility.HtmlDecode((string)dt.Rows[0]["Title"]);
                }
                catch (Exception)
                {
                }
                try
                {
                    TB5.Text = HttpUtility.HtmlDecode((string)dt.Rows[0]["Keyword"]);
                }
                catch (Exception)
                {
                }

                try
                {
                    txt = HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
                }
                catch (Exception)
                {
                }

            
            // Line breaks are normalized to a single '\r' before splitting. The final "\r\n"
            // leaves an empty last element, which GetName ignores.
            string T0 = txt.Replace("\r\n", "\r");
            string[] lines = T0.Split('\r');
            for (int i = 0; i < lines.Length; i++)
            {
                // Only lines starting with '[' are headers; any other line is skipped unless it
                // was consumed as a value.
                string name = GetName(lines[i]);
                if (name.Length > 0)
                {
                    // GetValue joins all lines up to the next header. A header with an empty value
                    // is skipped without advancing, so the following header is still read.
                    string value = GetValue(lines, i + 1);
                    if (value.Length > 0)
                    {
                        // Skips the value line. Any further lines of a multi-line value are not
                        // headers, so the name check passes over them.
                        i++; 
                        switch (name)
                        {
                            case "Surname":
                                TB1.Text = value;
                                break;
                            case "Given Names":
                                TB2.Text = value;
                                break;
                            case "Sex":
                                // Only "F" changes the button; any other value leaves it as it
                                // was.
                                if (value == "F") CB1.Checked = true;
                                break;
                            case "Address":
                                TB3.Text = value;
                                break;
                            case "Phone":
                                TB4.Text = value;
                                break;
                            case "Date of Birth":
                                // The stored birth year must be one of the 101 years YearList
                                // offered, or selecting it fails.
                                SetTime(D1, D2, D3, value);
                                break;
                            case "Start Time":
                                SetTime(D4, D5, D6, D7, D8, value);
                                break;
                            case "End Time":
                                SetTime(D9, D10, D11, D12, D13, value);
                                break;
                            case "Bed":
                                // Must be one of "1" to "8" from NumList.
                                D20.SelectedValue=value;
                                break;
                        }
                    }
                }
            }
            }
        }
        /// <summary>
        /// Rebuilds the block text from the form and overwrites the row named by the ID query
        /// value, unless another row already uses the title.
        /// </summary>
        public void OnModify()
        {
            TextBox TB0 = (TextBox)this.FindControl("Title");
            TextBox TB1 = (TextBox)this.FindControl("Surname");
            TextBox TB2 = (TextBox)this.FindControl("Givennames");
            RadioButton CB1 = (RadioButton)this.FindControl("sex2");
            TextBox TB3 = (TextBox)this.FindControl("Address");
            TextBox TB4 = (TextBox)this.FindControl("Phone");
            Label L1 = (Label)this.FindControl("Msg");
            DropDownList D1 = (DropDownList)this.FindControl("DA1");
            DropDownList D2 = (DropDownList)this.FindControl("DA2");
            DropDownList D3 = (DropDownList)this.FindControl("DA3");
            DropDownList D4 = (DropDownList)this.FindControl("DB1");
            DropDownList D5 = (DropDownList)this.FindControl("DB2");
            DropDownList D6 = (DropDownList)this.FindControl("DB3");
            DropDownList D7 = (DropDownList)this.FindControl("DB4");
            DropDownList D8 = (DropDownList)this.FindControl("DB5");
            DropDownList D9 = (DropDownList)this.FindControl("DC1");
            DropDownList D10 = (DropDownList)this.FindControl("DC2");
            DropDownList D11 = (DropDownList)this.FindControl("DC3");
            DropDownList D12 = (DropDownList)this.FindControl("DC4");
            DropDownList D13 = (DropDownList)this.FindControl("DC5");
            DropDownList D20 = (DropDownList)this.FindControl("Bed");
            DateTime T1 = GetDateTime(D3, D2, D1);
            DateTime T2 = GetDateTime(D6, D5, D4, D7, D8);
            DateTime T3 = GetDateTime(D11, D10, D9, D12, D13);

            string SexV = "M";
            if (CB1.Checked) SexV = "F";
            string txt = "";
            txt += "[Surname]\r\n";
            txt += TB1.Text + "\r\n";
            txt += "[Given Names]\r\n";
            txt += TB2.Text + "\r\n";
            txt += "[Sex]\r\n";
            txt += SexV + "\r\n";
            txt += "[Date of Birth]\r\n";
            // ToLongDateString drops the time of day; DateTime.Parse in SetTime reads it back as
            // midnight.
            txt += T1.ToLongDateString() + "\r\n";
            txt += "[Address]\r\n";
            txt += TB3.Text + "\r\n";
            txt += "[Phone]\r\n";
            txt += TB4.Text + "\r\n";
            txt += "[Start Time]\r\n";
            txt += T2.ToString() + "\r\n";
            txt += "[End Time]\r\n";
            txt += T3.ToString() + "\r\n";
            txt += "[Bed]\r\n";
            txt += D20.SelectedValue + "\r\n";

            int idNumber;
            int.TryParse(Request.QueryString["ID"], out idNumber);
            string id = idNumber.ToString();
            OleDbConnection cnn = new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string TableName = "[" + User.Identity.Name.Split(';')[1] + "]";
            // Excludes this row's own ID, so keeping the same title is allowed.
            if (tb_existed("select Title from " + TableName + " Where Title=@txt AND ID<>" + id, HttpUtility.HtmlEncode(TB0.Text)))           
                L1.Text = "The title is existed in the database.";            
            else
            {
                // Same parameter order as the insert in OnAdd, which WriteData relies on. Visit is
                // not touched.
                string strSQL = "update " + TableName + " set [DateTime]=@DateTime,Author=@Author,Title=@Title,Keyword=@Keyword,Link=@Link,Information=@Information where ID=" + id;
                WriteData(txt, strSQL, cnn);
                L1.Text = "Successfully modified.";
                // Counts successful saves in the hidden "step" field; int.Parse needs it to hold a
                // number.
                HtmlInputHidden h = (HtmlInputHidden)FindControl("step");
                int k = int.Parse(h.Value);
                h.Value = (k + 1).ToString();
            }
        }
        /// <summary>
        /// Shows the stored text as it stands, with no date parsing, in text boxes found by ID.
        /// </summary>
        public void Detail_Load()
        {
            TextBox TB1 = (TextBox)this.FindControl("Surname");
            TextBox TB2 = (TextBox)this.FindControl("Givennames");
            // Defaults to "Male" and changes only when the stored Sex value is "F".
            TextBox TB3 = (TextBox)this.FindControl("Sex");TB3.Text="Male";
            TextBox TB4 = (TextBox)this.FindControl("DOB");
            TextBox TB5 = (TextBox)this.FindControl("Address");
            TextBox TB6 = (TextBox)this.FindControl("Phone");
            TextBox TB7 = (TextBox)this.FindControl("StartTime");
            TextBox TB8 = (TextBox)this.FindControl("EndTime");
            TextBox TB20 = (TextBox)this.FindControl("Bed");
            int idNumber;
            int.TryParse(Request.QueryString["ID"], out idNumber);
            string id = idNumber.ToString();
            OleDbConnection cnn = new OleDbConnection((string)Application["VmInformationCenterDB"]);
            string TableName = "[" + User.Identity.Name.Split(';')[1] + "]";
            DataTable dt = GetTable("select Information from " + TableName + " Where ID=" + id, cnn);
            if (dt.Rows.Count > 0)
            {
                string txt = "";
                try
                {
                    txt = HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
                }
                catch (Exception)
                {
                }

                string T0 = txt.Replace("\r\n", "\r");
                string[] lines = T0.Split('\r');
                for (int i = 0; i < lines.Length; i++)
                {
                    string name = GetName(lines[i]);
                    if (name.Length > 0)
                    {
                        string value = GetValue(lines, i + 1);
                        if (value.Length > 0)
                        {
                            i++;
                            switch (name)
                            {
                                case "Surname":
                                    TB1.Text =value;
                                    break;
                                case "Given Names":
                                    TB2.Text =value;
                                    break;
                                case "Sex":
                                    if (value == "F") TB3.Text="Female";
                                    break;
                                case "Address":
                                    TB5.Text =value;
                                    break;
                                case "Phone":
                                    TB6.Text =value;
                                    break;
                                case "Date of Birth":
                                    TB4.Text =value;
                                    break;
                                case "Start Time":
                                    TB7.Text =value;
                                    break;
                                case "End Time":
                                    TB8.Text =value;
                                    break;
                                case "Bed":
                                    TB20.Text = value;
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// "[Start Time]" gives "Start Time"; text after the first ']' is ignored. "[]" gives "",
        /// which callers treat as no header. A line with '[' but no ']' makes Substring(1, -2)
        /// throw.
        /// </summary>
        protected string GetName(string line)
        {
            if (!line.StartsWith("["))
                return "";
            int i = line.IndexOf("]");
            return line.Substring(1, i - 1);
        }
        /// <summary>
        /// Concatenates lines with no separator: ["12 High St", "Flat 2", "[Phone]"] from index 0
        /// gives "12 High StFlat 2". A value whose text starts with '[' ends the field, as if it
        /// were a header.
        /// </summary>
        protected string GetValue(string[] lines, int i0)
        {
            int imax = lines.Length;
            string txt = "";
            for (int i = i0; i < imax; i++)
            {
                if (!lines[i].StartsWith("[")) txt += lines[i];
                else
                {
                    break;
                }                
            }
            return txt;
        }
        /// <summary>
        /// Sets the birth-date lists; the unpadded day and month strings match the DayList and
        /// MonthList items.
        /// </summary>
        private void SetTime(DropDownList D1, DropDownList D2, DropDownList D3,  string value)
        {
            DateTime T = DateTime.Parse(value);
            D1.SelectedValue = T.Day.ToString();
            D2.SelectedValue = T.Month.ToString();
            D3.SelectedValue = T.Year.ToString();

        }
        /// <summary>
        /// Sets the day, month, year, hour and minute lists from one stored date-time; the hour and
        /// minute values "0"–"23" and "0"–"59" match NumList items.
        /// </summary>
        private void SetTime(DropDownList D1, DropDownList D2, DropDownList D3, DropDownList D4, DropDownList D5,  string value)
        {
            DateTime T = DateTime.Parse(value);
            D1.SelectedValue = T.Day.ToString();
            D2.SelectedValue = T.Month.ToString();
            // The list starts at the current year: a record from an earlier year adds its year.
            if (D3.Items.FindByValue(T.Year.ToString()) == null) D3.Items.Insert(0, T.Year.ToString());
            D3.SelectedValue = T.Year.ToString();
            D4.SelectedValue = T.Hour.ToString();
            D5.SelectedValue = T.Minute.ToString();
        }
        /// <summary>
        /// Runs the insert or update built by OnAdd or OnModify, adding six parameters in the order
        /// both statements expect. Title and Keyword are read from the form here rather than passed
        /// in.
        /// </summary>
        private void WriteData(string data, string sql, OleDbConnection cnn)
        {
            TextBox TB0 = (TextBox)this.FindControl("Title");
            TextBox TB5 = (TextBox)this.FindControl("Keyword");
            // The connection is opened here and closed in the finally, even when the command
            // throws.
            cnn.Open();
            OleDbCommand cmd = new OleDbCommand(sql, cnn);
            OleDbParameter p1 = cmd.Parameters.Add("@DateTime", OleDbType.Date);
            OleDbParameter p2 = cmd.Parameters.Add("@Author", OleDbType.BSTR);
            OleDbParameter p3 = cmd.Parameters.Add("@Title", OleDbType.BSTR);
            OleDbParameter p4 = cmd.Parameters.Add("@Keyword", OleDbType.BSTR);
            OleDbParameter p5 = cmd.Parameters.Add("@Link", OleDbType.BSTR);
            OleDbParameter p6 = cmd.Parameters.Add("@Information", OleDbType.BSTR);
            // Stamps the time of the write, not any date chosen on the form.
            p1.Value = DateTime.Now;
            // The author is the part of the user name before the first ';'.
            p2.Value = User.Identity.Name.Split(';')[0];
            p3.Value = HttpUtility.HtmlEncode(TB0.Text);
            p4.Value = HttpUtility.HtmlEncode(TB5.Text);
            // Link comes straight from the query string; without a Link parameter it is stored as
            // null, as OleDb takes no null value.
            p5.Value = (object)Request.QueryString["Link"] ?? DBNull.Value;
            // The whole block text is HTML-encoded; Modify_Load and Detail_Load decode it before
            // parsing.
            p6.Value = HttpUtility.HtmlEncode(data);
            try { cmd.ExecuteNonQuery(); }
            finally { cnn.Close(); }
        }
    }
}
