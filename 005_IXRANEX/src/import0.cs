/*
 * Builds a list of files to import in the Files textbox. The list comes either from a folder under
 * the application, filtered by pattern and last-write date, or from the lines of an index file.
 * When SelNew is checked, it keeps only entries whose title is not yet in TableName(). The count
 * goes to Num, and Import is enabled only when at least one entry was found. OnImport then passes
 * each non-empty line of Files to the overridable add_link. Every path goes through map_in_app,
 * which rejects paths outside the application folder.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;

using System.Data.OleDb;
using System.Web.Mail;


namespace IXRANEX
{
	public class import0 : base0
	{
		private void Page_Load()
		{
			if (!IsPostBack)
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}

		protected void init_page()
		{
			init_title();
			try
			{
				set_date_dropdownlist("DA3", "DA2", "DA1", 30);
				set_date_dropdownlist("DB3", "DB2", "DB1", 30);

				set_date("DB3", "DB2", "DB1", DateTime.Now);
				set_textbox("Pattern", "*.*");
			}
			catch (Exception)
			{ }
			// Import stays disabled until a list has been built.
			disable_button("Import");
		}
		protected void OnGetFiles(object s, EventArgs e)
		{
			try
			{
				DateTime dt1 = get_date("DA3", "DA2", "DA1");
				// The end bound is the selected end date plus one day, so files written later on
				// that end date still pass the <= test.
				DateTime dt2 = get_date("DB3", "DB2", "DB1").AddDays(1);
				string app = "";
				string root = Request.ApplicationPath;

				// A slash is added only when ApplicationPath lacks a trailing one: '/app' gives
				// '/app/' + dir, while '/' gives '/' + dir.
				if (root[root.Length - 1] != '/')
					app = "/";
				string dir = get_textbox("Dir");
				// An empty Dir returns without changing Files, Num or the button.
				if (dir == "")
					return;
				string pattern = get_textbox("Pattern");
				DirectoryInfo di = new DirectoryInfo(map_in_app(root + app + dir));
				FileSystemInfo[] files = di.GetFiles(pattern);
				string sfiles = "";
				int num = 0;

				foreach (FileSystemInfo fi in files)
				{
					if (fi.LastWriteTime >= dt1 &&
						fi.LastWriteTime <= dt2)
					{
						string cmd = "select Title from " + TableName() + " Where Title=?";
						// With SelNew checked, a file is kept only when no row has a Title equal
						// to its HTML-encoded name without extension.
						if (get_checkbox("SelNew"))
						{
							if (tb_existed(cmd, HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(fi.FullName)))==false)
							{
								sfiles += Path.GetFileName(fi.FullName) + "\n";
								num++;
							}
						}
						else
						{
							sfiles += Path.GetFileName(fi.FullName) + "\n";
							num++;
						}
					}
				}
				if (num != 0)
				{
					set_label("Num", num.ToString());
					enable_button("Import");
					set_hidden_value("hdir", get_textbox("Dir"));
				}
				else
				{
					set_label("Num", "");
					disable_button("Import");
				}
				set_textbox("Files", sfiles);
				set_label("Msg", "");
			}
			catch (Exception exp)
			{
				set_textbox("Files", "");
				set_label("Msg", exp.Message);
			}
		}
		private string map_in_app(string vir_path)
		{
			// Both paths are made full and stripped of trailing separators, then compared ignoring
			// case. The path must equal the application folder or start with it plus a separator;
			// the separator stops a sibling such as appX from matching app. Anything else throws
			// UnauthorizedAccessException.
			string base_dir = Path.GetFullPath(Request.PhysicalApplicationPath).TrimEnd(Path.DirectorySeparatorChar);
			string full = Path.GetFullPath(Request.MapPath(vir_path)).TrimEnd(Path.DirectorySeparatorChar);
			if (!string.Equals(full, base_dir, StringComparison.OrdinalIgnoreCase) &&
				!full.StartsWith(base_dir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("The path is outside the application folder.");
			return full;
		}
		protected string read_text_file(string vir_dir_file)
		{
			try
			{
				string app = "";
				string root = Request.ApplicationPath;

				if (root[root.Length - 1] != '/')
					app = "/";
				// Uses the same slash rule as OnGetFiles. Any exception from mapping or reading
				// passes on to the caller.
				string real_path = map_in_app(Request.ApplicationPath + app + vir_dir_file);
				using (StreamReader sr = new StreamReader(real_path))
					return sr.ReadToEnd();
			}
			catch (Exception)
			{ throw; }
		}

		protected void OnGetFiles2(object s, EventArgs e)
		{
			try
			{
				string indexfile = get_textbox("Indexfile");
				if (indexfile == "")
					return;
				// An index path with no folder part makes GetDirectoryName return empty and stops
				// the method. Otherwise that folder is what goes to hdir.
				string directory = Path.GetDirectoryName(indexfile);
				if (directory == "")
					return;
				string txt = read_text_file(indexfile);
				// Line endings are folded to single \r before splitting: \r\n becomes \r\r, then
				// \r.
				txt = txt.Replace("\n", "\r");
				txt = txt.Replace("\r\r", "\r");
				string[] files = txt.Split(new char[] { '\r' });
				string result = "";
				int j = 0;
				foreach (string file in files)
				{
					string bfile = file.TrimStart(null);
					bfile = bfile.TrimEnd(null);
					string cmd = "select Title from " + TableName() + " Where Title=?";
					if (get_checkbox("SelNew"))
					{
						// With SelNew, a line needs at least two ';'-separated fields. The second
						// field, trimmed at the start, is the file whose name is checked, and
						// lines without ';' are dropped.
						string[] tmp = bfile.Split(new char[] { ';' });
						if (tmp.Length > 1)
						{
							tmp[1] = tmp[1].TrimStart(null);
							if (tb_existed(cmd, HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(tmp[1]))) == false)
							{
								result += bfile + "\n";
								j++;
							}
						}
					}
					else
					{
						result += bfile + "\n";
						j++;
					}
				}
				if (j != 0)
				{
					set_label("Num", j.ToString());
					enable_button("Import");
					set_hidden_value("hdir", directory);
				}
				else
				{
					set_label("Num", "");
					disable_button("Import");
				}
				set_textbox("Files", result);
				set_label("Msg", "");
			}
			catch (Exception exp)
			{
				set_textbox("Files", "");
				set_label("Msg", exp.Message);
			}
		}

		protected virtual void add_link(string line)
		{ }
		protected void OnImport(object s, EventArgs e)
		{
			string sfiles = get_textbox("Files");
			// Files is split on \n, matching how the list handlers join entries. The success text
			// from hidden field suc goes to Msg only when Files held more than line breaks.
			string[] files = sfiles.Split(new char[] { '\n' });
			foreach (string file in files)
			{
				if (file.Length > 0)
					add_link(file);
			}
			if (sfiles.Replace("\n", "").Length > 0)
				show_hidden_value_on_lable("suc", "Msg");
		}

		public void OnDirectoryTreeListChanged(object sender, EventArgs e)
		{
			set_list_to_textbox("DirectoryTreeList", "DirectoryTree");
		}
	}
}
