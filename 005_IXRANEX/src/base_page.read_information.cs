/*
 * Reads stored records back: whole Information text, single values from the XML held in
 * Information via get_xml_information and GetItem, titles, list entries, and the next free numeric
 * ID. Table choice follows one rule: an explicit or query-string TB name is passed through
 * bracket_name, and otherwise TableName() is used. When no row matches, the string readers return
 * "" and get_list returns an empty array.
 */
using System;
using System.Xml;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Management;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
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
        /// When TB is present in the query string it replaces the page's table; only the first row
        /// with the given PID is parsed.
        /// </summary>
        protected string get_information(int pid, string tag)
        {
            DataTable dt;
            string tb = Request.QueryString["TB"];
            if (tb != null)
                dt = get_table("select Information from " + bracket_name(tb) + " Where PID=" + pid.ToString());
            else
                dt = get_table("select Information from " + TableName() + " Where PID=" + pid.ToString());
            if (dt.Rows.Count > 0)
            {
                XmlDocument doc = get_xml_information(dt.Rows[0]);
                return GetItem(doc, tag);
            }
            else return "";
        }
        /// <summary>
        /// Finds the first row under pid whose encoded Information contains
        /// "&lt;tag2&gt;value&lt;/tag2&gt;" and returns that row's tag1 value.
        /// </summary>
        protected string get_information(string tag1, string tb, int pid, string tag2, string value)
        {
            string tbname;
            if (tb != null)
                tbname = bracket_name(tb);
            else
                tbname = TableName();
            string s = "%" + HttpUtility.HtmlEncode("<" + tag2 + ">" + value + "</" + tag2 + ">") + "%";
            OleDbCommand cmd = new OleDbCommand("select Information from " + tbname + " Where PID=" + pid.ToString() + " AND Information LIKE ?", GetCnn());
            cmd.Parameters.Add("", OleDbType.BSTR).Value = s;
            DataTable dt = GetTable(cmd);
            if (dt.Rows.Count > 0)
            {
                XmlDocument doc = get_xml_information(dt.Rows[0]);
                return GetItem(doc, tag1);
            }
            else return "";
        }
        /// <summary>
        /// Returns Information as stored, still HTML-encoded, unlike get_system_info, which decodes
        /// it; infoid is spliced into the SQL text, so it must be numeric text.
        /// </summary>
        protected string get_information(string infoid)
        {
            DataTable dt = get_table("select Information from " + TableName() + " Where ID=" + infoid);
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["Information"];
            else return "";
        }
        protected string get_tag_value(string infoid, string tag)
        {
            DataTable dt = get_table("select Information from " + TableName() + " Where ID=" + infoid);
            if (dt.Rows.Count > 0)
            {
                XmlDocument doc = get_xml_information(dt.Rows[0]);
                return GetItem(doc, tag);
            }
            else return "";
        }
        /// <summary>
        /// Returns the decoded Information of the first row with this PID; a failed conversion or
        /// decode is swallowed and yields "".
        /// </summary>
        protected string get_system_info(int pid)
        {
            string str = "";
            DataTable dt = get_table("select Information from " + TableName() + " Where PID=" + pid.ToString());
            if (dt.Rows.Count > 0)
            {
                try
                {
                    str = HttpUtility.HtmlDecode(System.Convert.ToString(dt.Rows[0]["Information"]));
                }
                catch (Exception)
                {
                }
            }
            return str;
        }
        /// <summary>
        /// Uses the same encoded tag/value match as get_information but returns the matching row's
        /// Title.
        /// </summary>
        protected string get_title(string tb, int pid, string tag, string value)
        {
            string tbname;
            if (tb != null)
                tbname = bracket_name(tb);
            else
                tbname = TableName();
            string s = "%" + HttpUtility.HtmlEncode("<" + tag + ">" + value + "</" + tag + ">") + "%";
            OleDbCommand cmd = new OleDbCommand("select * from " + tbname + " Where PID=" + pid.ToString() + " AND Information LIKE ?", GetCnn());
            cmd.Parameters.Add("", OleDbType.BSTR).Value = s;
            DataTable dt = GetTable(cmd);
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["Title"];
            else return "";
        }
        protected string get_title(string tb, string info_id)
        {
            string tbname;
            if (tb != null)
                tbname = bracket_name(tb);
            else
                tbname = TableName();
            DataTable dt = get_table("select * from " + tbname + " Where ID=" + info_id);
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["Title"];
            else return "";
        }
        protected string[] get_list(string tb, int pid)
        {
            string tbname;
            if (tb == null)
                tbname = TableName();
            else
                tbname = bracket_name(tb);
            string[] ls = new string[0];
            DataTable dt = get_table("select Information from " + tbname + " Where PID=" + pid.ToString());
            if (dt.Rows.Count > 0)
            {
                string info = "";
                try
                {
                    info = HttpUtility.HtmlDecode(System.Convert.ToString(dt.Rows[0]["Information"]));
                }
                catch (Exception)
                {
                }
                // Splitting on \r and \n separately leaves empty pieces between them, which the
                // loop drops. Example: "a;b\r\nc" gives "a;b", "", "c", which is joined to "a;b;c"
                // and split into a, b and c.
                string[] lines = info.Split(new char[] { '\r', '\n' });
                string t = "";
                for (int i = 0; i < lines.Length; i++)
                {
                    // If the first line is empty, the next kept line still gets a leading ';', so
                    // the result then starts with an empty entry; empty Information yields a
                    // single empty entry.
                    if (lines[i].Length > 0)
                        if (i == 0)
                            t += lines[i];
                        else
                            t += ";" + lines[i];
                }
                ls = t.Split(';');
            }
            return ls;
        }
        /// <summary>
        /// Returns one more than the largest numeric tag value among all rows under pid: values 3,
        /// 7 and 5 give 8, and no rows give 1. A missing or non-numeric value makes ulong.Parse
        /// throw.
        /// </summary>
        protected ulong get_autoid(int pid, string tag)
        {
            ulong autoid = 0;
            DataTable dt = get_table("select Information from " + TableName() + " where PID=" + pid.ToString());
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    XmlDocument doc = get_xml_information(dt.Rows[i]);
                    ulong id = ulong.Parse(GetItem(doc, tag));
                    if (autoid < id)
                        autoid = id;
                }
            }
            return autoid + 1;
        }
        /// <summary>
        /// Derives a table name from the tag value of pid's entry through get_department_name and
        /// get_tb_name, and falls back to TableName0() when that result is empty.
        /// </summary>
        protected string get_tb_name0(int pid, string tag)
        {
            string tb_name = get_tb_name(get_department_name(get_information(pid, tag)));
            if (tb_name == "") tb_name = TableName0();
            return tb_name;
        }
        protected string get_tb_name1(int pid, string tag)
        {
            string tb_name = get_tb_name(get_department_name(get_information(pid, tag)));
            // A found name is wrapped in brackets here, whereas get_tb_name0 returns it bare.
            if (tb_name == "") tb_name = TableName(); else tb_name = "[" + tb_name + "]";
            return tb_name;
        }
        /// <summary>
        /// Brackets a table name and doubles any ']' inside it, so "a]b" becomes "[a]]b]".
        /// </summary>
        private static string bracket_name(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
