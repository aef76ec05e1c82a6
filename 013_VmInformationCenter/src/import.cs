/*
 * Imports one line of a file list. The title is the file name without extension, and the link
 * points to the file under the hdir folder. For a .TXT file the text is read into content and the
 * link is cleared. If an article with the HTML-encoded title exists, ImportOption decides: "No
 * import" skips, "New version" adds another article, and "Override" replaces the content only for
 * a text file.
 */
using System;  
using System.Xml.Schema;
using System.IO;

namespace VmInformationCenter
{
	public class import : IXRANEX.import0 
   	{
		/// <summary>
		/// The caller passes the extension upper-cased, so ".txt" also matches.
		/// </summary>
		private bool is_txt_file(string ext)
		{
			// it is able to read this extension as a normal text
			if (ext == ".TXT")
				return true;
			return false;
		}

		protected override void add_link(string line)
		{
			// Insert into Database

			line=line.Replace("\r","");
			line=line.Replace("\n","");

			string title=Path.GetFileNameWithoutExtension(line); 
			string link=get_hidden_value("hdir") + "/" +Path.GetFileName(line);
			string content="";

			string ext=Path.GetExtension(line).ToUpper();			
			
			// Read the whole file			
			if (is_txt_file(ext))
			{				
				string subdir="";				
				string appdir=Request.ApplicationPath;
				// ApplicationPath may be "/" or e.g. "/app"; a slash is added only when it is
				// missing, giving "/app/" plus hdir plus the file name.
				if (appdir[appdir.Length - 1] != '/')
					subdir = "/";
				
				string myFile= Request.ApplicationPath+subdir+get_hidden_value("hdir")+"/"+Path.GetFileName(line); 
				string locFile=MapPath(myFile);

				StreamReader objReader = new StreamReader(locFile);
				
				content=objReader.ReadToEnd();				
				objReader.Close();
				link="";
			}			
			
			// Any other option, or Override on a non-text file, reaches the return and leaves the
			// existing article unchanged.
			if ( title_existed(System.Web.HttpUtility.HtmlEncode(title)))
			{
				// Need Update Article
				string Importoption=get_radiobuttonlist("ImportOption");
				if (Importoption == "No import")
					return;
				if (Importoption == "New version")
					on_add_with_title_link_info(title,link,content);
				if (Importoption == "Override" && is_txt_file(ext))
					// A Binary File cannot be overrided
					modify_info(title,content);
				return;
			}
			else
				// New Article
				on_add_with_title_link_info(title,link,content);
		}
   	}
}
