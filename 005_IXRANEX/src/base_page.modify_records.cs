/*
 * Updates existing records in the current table in three ways: full form edits keyed by ID,
 * Information-only updates keyed by ID or Title, and per-PID "system" entries. A system entry is
 * updated when a row with that PID exists and is inserted through add_system_info otherwise. As
 * with inserts, placeholders are positional and text is HTML-encoded before storage, and
 * get_system_info decodes it again on read.
 */
using System;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Management;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Web.UI;
using System.Net.Mail;
using Microsoft.Win32;

 
namespace IXRANEX
{
    public partial class base_page
    {
        /// <summary>
        /// Rewrites the form fields of the record whose ID is QID, unless title_existed, given the
        /// encoded title and QID, reports the title as taken; in that case only "exi" is shown.
        /// </summary>
        protected void on_modify(string QID, string txt)
        {
            if (this.title_existed(HttpUtility.HtmlEncode(this.get_textbox("Title")), QID))
            {
                this.show_hidden_value_on_lable("exi", "Msg");
            }
            else
            {
                DateTime dt = DateTime.Now;
                OleDbConnection CNN = GetCnn();
                // Visit is absent from this SET list, so the stored count survives edits; ID=? is
                // the last placeholder, so QID must be the last parameter added.
                OleDbCommand cmd = new OleDbCommand("update " + this.TableName() + " set [DateTime]=?,Author=?,Title=?,Keyword=?,Link=?,Information=?,PWView=?,PWEdit=?,[Group]=? where ID=?", CNN);
                // Same eight-dash rule as on insert: the saved timestamp is pushed 1000 years past
                // now.
                if (this.get_textbox("Title").IndexOf("--------") == 0)
                {
                    dt = dt.AddYears(1000);
                }
                cmd.Parameters.Add("", OleDbType.Date).Value = dt;
                cmd.Parameters.Add("", OleDbType.BSTR).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("Title"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox_2("Link"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_dropdownlist_2("GroupID"));
                cmd.Parameters.Add("", OleDbType.Integer).Value = QID;
                cmd.Connection.Open();
                // The finally block closes the connection even when the update throws, and the
                // "mod" message is reached only after a successful update.
                try { cmd.ExecuteNonQuery(); }
                finally { cmd.Connection.Close(); }
                this.show_hidden_value_on_lable("mod", "Msg");
            }
        }
        /// <summary>
        /// Overload that also writes dt1 into DT1, whose parameter is added right after Information
        /// to match its place in the SET list.
        /// </summary>
        protected void on_modify(string QID, DateTime dt1, string txt)
        {
            if (this.title_existed(HttpUtility.HtmlEncode(this.get_textbox("Title")), QID))
            {
                this.show_hidden_value_on_lable("exi", "Msg");
            }
            else
            {
                DateTime dt = DateTime.Now;
                OleDbConnection CNN = GetCnn();
                OleDbCommand cmd = new OleDbCommand("update " + this.TableName() + " set [DateTime]=?,Author=?,Title=?,Keyword=?,Link=?,Information=?,DT1=?,PWView=?,PWEdit=?,[Group]=? where ID=?", CNN);
                if (this.get_textbox("Title").IndexOf("--------") == 0)
                {
                    dt = dt.AddYears(1000);
                }
                cmd.Parameters.Add("", OleDbType.Date).Value = dt;
                cmd.Parameters.Add("", OleDbType.BSTR).Value = this.UserName();
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("Title"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("DirectoryTree"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox_2("Link"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
                cmd.Parameters.Add("", OleDbType.Date).Value = dt1;
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("PWV"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_textbox("PWE"));
                cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(this.get_dropdownlist_2("GroupID"));
                cmd.Parameters.Add("", OleDbType.Integer).Value = QID;
                cmd.Connection.Open();
                try { cmd.ExecuteNonQuery(); }
                finally { cmd.Connection.Close(); }
                this.show_hidden_value_on_lable("mod", "Msg");
            }
        }
        /// <summary>
        /// Replaces Information of the row with the given id; the id is written into the SQL text
        /// as a number, and only txt is bound as a parameter.
        /// </summary>
        protected void modify_info(int id, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("update " + this.TableName() + " set Information=? where ID=" + id.ToString(), CNN);
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
        /// <summary>
        /// Same update against the caller's tbname, which is used as given, with no brackets added.
        /// </summary>
        protected void modify_info(string tbname, int id, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("update " + tbname + " set Information=? where ID=" + id.ToString(), CNN);
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
        /// <summary>
        /// Updates every row whose stored Title equals the encoded title, so a title shared by
        /// several rows changes all of them, and no match changes nothing.
        /// </summary>
        protected void modify_info(string title, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("update " + this.TableName() + " set Information=? where Title=?", CNN);
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(title);
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
        protected void on_modify_system(int pid, string txt) => this.on_modify_system(pid.ToString(), txt);
        /// <summary>
        /// Chooses between update and insert for pid's system entry by checking whether any row
        /// already has that PID, then shows the "mod" text on Msg in both cases. pid is spliced
        /// into the SQL text, so it must be numeric text.
        /// </summary>
        protected void on_modify_system(string pid, string txt)
        {
            DataTable dt = GetTable("select PID from " + TableName() + " Where PID=" + pid, GetCnn());
            if (dt.Rows.Count > 0)
            {
                modify_system_info(pid, txt);
            }
            else
            {
                add_system_info(pid, txt);
            }
            this.set_label("Msg", this.get_hidden_value("mod"));
        }
        protected void modify_system_info(int pid, string txt) => modify_system_info(pid.ToString(), txt);
        /// <summary>
        /// Sets Information on every row whose PID equals pid; pid arrives as a string but is bound
        /// as Integer here.
        /// </summary>
        protected void modify_system_info(string pid, string txt)
        {
            OleDbConnection CNN = GetCnn();
            OleDbCommand cmd = new OleDbCommand("update " + TableName() + " set Information=? where PID=?", CNN);
            cmd.Parameters.Add("", OleDbType.BSTR).Value = HttpUtility.HtmlEncode(txt);
            cmd.Parameters.Add("", OleDbType.Integer).Value = pid;
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
        }
        /// <summary>
        /// Makes the same update-or-insert choice as on_modify_system, decided by tb_existed on the
        /// select, but shows no message.
        /// </summary>
        protected void set_system_info(int pid, string txt)
        {
            string sql = "select PID from " + TableName() + " Where PID=" + pid.ToString();
            if (this.tb_existed(sql))
                modify_system_info(pid, txt);
            else
                add_system_info(pid, txt);
        }
    }
}
