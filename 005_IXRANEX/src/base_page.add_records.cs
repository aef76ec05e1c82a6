/*
 * Inserts new records into the page's current table, as named by TableName(), from form controls
 * and caller-supplied text, using OLE DB commands with positional ? parameters. The interactive
 * methods first ask title_existed whether the HTML-encoded Title textbox value is already taken.
 * If it is, they show the "exi" hidden text on the Msg label; otherwise they insert, show "suc",
 * and call set_or_change_id so the hidden "infoid" field holds the new row's ID. The title_pid
 * variants instead rename a taken title with a " (n)" suffix, and the remaining methods insert
 * without any title check. Most text values are HTML-encoded before storage, which is why title
 * lookups encode the title too.
 */
using System;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Web.UI;
using System.Net.Mail;
using Microsoft.Win32;
using System.Management;

namespace IXRANEX
{
    public partial class base_page
    {
        /// <summary>
        /// Looks up rows whose Title equals the encoded Title textbox and copies the first match's
        /// ID into the hidden "infoid" field; when nothing matches, "infoid" is left as it was.
        /// Encoding matters because titles are stored encoded, so a raw title containing &amp; or
        /// &lt; would otherwise never match.
        /// </summary>
        protected void set_or_change_id()
        {
            string title = get_textbox("Title");
            OleDbCommand cmd = new OleDbCommand("select * from " + this.TableName() + " where Title=?", GetCnn());
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(title);
            DataTable dt = this.GetTable(cmd);
            if (dt.Rows.Count > 0)
                set_hidden_value("infoid", ((int)dt.Rows[0]["ID"]).ToString());
        }
        /// <summary>
        /// Inserts one record built from the form and txt unless the encoded title is already
        /// present, in which case only the "exi" message is shown and nothing is written.
        /// </summary>
        protected void on_add(string txt)
        {
            if (this.title_existed(HttpUtility.HtmlEncode(this.get_textbox("Title"))))
            {
                this.show_hidden_value_on_lable("exi", "Msg");
            }
            else
            {
                string GroupID = "";
                // A failing dropdown read is swallowed, which leaves the Group column set to the
                // empty string.
                try
                {
                    GroupID = this.get_dropdownlist("GroupID");
                }
                catch (Exception)
                {
                }
                OleDbConnection CNN = GetCnn();
                // OLE DB binds ? placeholders by position, not by name, so the Parameters.Add
                // calls below must follow this column list exactly; adding a column means adding
                // its parameter at the same position.
                OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,Visit,PWView,PWEdit,[Group]) values (?,?,?,?,?,?,?,?,?,?)", CNN);
                DateTime dt = DateTime.Now;
                // A title starting with eight dashes gets a timestamp 1000 years after now instead
                // of the current time, so a record saved now stores a date one thousand years
                // ahead.
                if (this.get_textbox("Title").IndexOf("--------") == 0)
                {
                    dt = dt.AddYears(1000);
                }
                cmd.Parameters.Add("", OleDbType.Date).Value = dt;
                // The user name is stored as returned, without HTML encoding, and the same holds
                // for GroupID below.
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("Title"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("Link"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
                // Visit starts at zero for every new record.
                cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = GroupID;
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                this.show_hidden_value_on_lable("suc", "Msg");
                // Modify is enabled only when may_modify() allows it; set_or_change_id then
                // re-reads the row by title, and because the duplicate check kept titles distinct,
                // the first match is the row just inserted.
                if (may_modify()) this.enable_button("Modify");
                set_or_change_id();
            }
        }
        /// <summary>
        /// Same flow as on_add, but also stores pid in PID, leaves Link empty, reads Group through
        /// get_dropdownlist_2 without a guard, skips the dash-prefix date shift, and enables Modify
        /// without asking may_modify().
        /// </summary>
        protected void on_add_with_pid(int pid, string txt)
        {
            if (this.title_existed(HttpUtility.HtmlEncode(this.get_textbox("Title"))))
            {
                this.show_hidden_value_on_lable("exi", "Msg");
            }
            else
            {
                OleDbConnection CNN = GetCnn();
                OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,Visit,PWView,PWEdit,PID,[Group]) values (?,?,?,?,?,?,?,?,?,?,?)", CNN);
                cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Now;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("Title"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
                cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.Integer).Value = pid;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.get_dropdownlist_2("GroupID");
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                this.show_hidden_value_on_lable("suc", "Msg");
                this.enable_button("Modify");
                set_or_change_id();
            }
        }
        /// <summary>
        /// Overload that also writes the caller's dt into DT1; the DateTime column still receives
        /// the current time, with no dash-prefix shift.
        /// </summary>
        protected void on_add_with_pid(int pid, DateTime dt, string txt)
        {
            if (title_existed(HttpUtility.HtmlEncode(this.get_textbox("Title"))))
            {
                this.show_hidden_value_on_lable("exi", "Msg");
            }
            else
            {
                OleDbConnection CNN = GetCnn();
                OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,DT1,Visit,PWView,PWEdit,PID,[Group]) values (?,?,?,?,?,?,?,?,?,?,?,?)", CNN);
                cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Now;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("Title"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
                // DT1 is seventh in the column list, so its parameter must be the seventh one
                // added, right after Information.
                cmd.Parameters.Add("", OleDbType.Date).Value = dt;
                cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.Integer).Value = pid;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.get_dropdownlist_2("GroupID");
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                this.show_hidden_value_on_lable("suc", "Msg");
                this.enable_button("Modify");
                set_or_change_id();
            }
        }
        /// <summary>
        /// Inserts a record under title, or under the first free variant "title (2)", "title (3)"
        /// and so on; it shows no message and does not update "infoid".
        /// </summary>
        protected void on_add_with_title_link_info(string title, string link, string txt)
        {
            int copy = 1;
            string new_title = title;
            // Trace: if "A" and "A (2)" exist, the loop checks "A", then "A (2)", then stops at "A
            // (3)" with copy 3. Once "A (99)" is found taken, copy becomes 100 and the loop ends,
            // so "A (100)" itself is never checked.
            while (copy < 100)
            {
                if (this.title_existed(HttpUtility.HtmlEncode(new_title)))
                {
                    copy++;
                    new_title = title + " (" + copy.ToString() + ")";
                }
                else
                {
                    break;
                }
            }
            // copy is 100 only when every candidate up to "title (99)" was taken; in that case
            // nothing is inserted and the method returns silently.
            if (copy < 100)
            {
                OleDbConnection CNN = GetCnn();
                string GroupID = "";
                try
                {
                    GroupID = this.get_dropdownlist("GroupID");
                }
                catch (Exception)
                {
                }
                OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,Visit,PWView,PWEdit,[Group]) values (?,?,?,?,?,?,?,?,?,?)", CNN);
                cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Now;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(new_title);
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                // The Link value comes from the caller here rather than from the Link textbox.
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(link);
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
                cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = GroupID;
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
        }
        /// <summary>
        /// Same renaming and insert as on_add_with_title_link_info, but stores pid in PID and
        /// leaves Link empty.
        /// </summary>
        protected void on_add_with_title_pid_info(string title, int pid, string txt)
        {
            int copy = 1;
            string new_title = title;
            while (copy < 100)
            {
                if (this.title_existed(HttpUtility.HtmlEncode(new_title)))
                {
                    copy++;
                    new_title = title + " (" + copy.ToString() + ")";
                }
                else
                {
                    break;
                }
            }
            if (copy < 100)
            {
                OleDbConnection CNN = GetCnn();
                string GroupID = "";
                try
                {
                    GroupID = this.get_dropdownlist("GroupID");
                }
                catch (Exception)
                {
                }
                OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,Visit,PWView,PWEdit,PID,[Group]) values (?,?,?,?,?,?,?,?,?,?,?)", CNN);
                cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Now;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(new_title);
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
                cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.Integer).Value = pid;
                cmd.Parameters.Add("", OleDbType.VarWChar).Value = GroupID;
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
        }
        /// <summary>
        /// Inserts directly with no title check or renaming. Only title, txt and pid come from the
        /// caller, and Author is the current user. Keyword, Link, both password columns and Group
        /// are stored as encoded empty strings.
        /// </summary>
        protected void add_info_with_title_pid_info(string title, int pid, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("insert into " + this.TableName() + "([DateTime], Author,Title,Keyword,Link,Information,Visit,PWView,PWEdit,PID,[Group]) values (?,?,?,?,?,?,?,?,?,?,?)", CNN);
            cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Now;
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = this.UserName();
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(title);
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
            cmd.Parameters.Add("", OleDbType.Integer).Value = 0;
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
            cmd.Parameters.Add("", OleDbType.Integer).Value = pid;
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode("");
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
        /// <summary>
        /// The integer pid is converted to text and handled by the string overload.
        /// </summary>
        protected void add_system_info(int pid, string txt) => this.add_system_info(pid.ToString(), txt);
        /// <summary>
        /// Inserts a bare row holding only Information and PID, leaving every other column to the
        /// table's defaults; on_modify_system and set_system_info call this when no row for pid
        /// exists yet.
        /// </summary>
        protected void add_system_info(string pid, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("insert into " + TableName() + "(Information,PID) values (?,?)", CNN);
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
            // Unlike the other inserts, pid is bound as a VarWChar string rather than an Integer.
            cmd.Parameters.Add("", OleDbType.VarWChar).Value = pid;
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
    }
}
