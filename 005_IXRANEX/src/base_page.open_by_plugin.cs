/*
 * Sends the browser to a plugin page. The plugin's Path is read from VM_Plugin by its ID, mapped
 * through virtual_path, and the target table and record ID are appended as TB and ID query
 * parameters. The record can be given directly or found by a tag/value pair inside its stored
 * Information.
 */
using System;
using System.IO;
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
        protected void open_information_with_tb_pid_id(string tb, int pid, string id)
        {
            string sPath = (string)get_db_object("select Path from VM_Plugin where ID=" + pid, GetCnn());
            string path = virtual_path(sPath);
            Response.Redirect(path + "?TB=" + tb + "&ID=" + id);
        }
        protected void open_information_with_tb_pid_tag_value(string tb, int pid, string tag, string value)
        {
            int id = this.information_id(tb, pid, tag, value);
            string sPath = (string)get_db_object("select Path from VM_Plugin where ID=" + pid, GetCnn());
            string path = virtual_path(sPath);
            Response.Redirect(path + "?TB=" + tb + "&ID=" + id);
        }
        /// <summary>
        /// Returns the first column of the first row under pid whose Information contains the
        /// encoded "&lt;tag&gt;value&lt;/tag&gt;", or 0 when no row does. Example: tag Name and
        /// value Box give the pattern %&amp;lt;Name&amp;gt;Box&amp;lt;/Name&amp;gt;%, which matches
        /// the encoded form in which Information is stored.
        /// </summary>
        private int information_id(string tb, int pid, string tag, string value)
        {
            string s = "%" + HttpUtility.HtmlEncode("<" + tag + ">" + value + "</" + tag + ">") + "%";
            OleDbCommand cmd = new OleDbCommand("select * from [" + tb.Replace("]", "]]") + "] where PID=" + pid.ToString() + " AND Information LIKE ?", GetCnn());
            cmd.Parameters.Add("", OleDbType.BSTR).Value = s;
            DataTable dt = GetTable(cmd);
            if (dt.Rows.Count > 0)
                return Convert.ToInt32(dt.Rows[0][0]);
            else return 0;
        }
    }
}
