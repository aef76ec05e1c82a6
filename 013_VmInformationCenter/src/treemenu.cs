using System;
using System.Data;
using System.Collections;

namespace VmInformationCenter
{
	/// <summary>
	/// Builds the folder tree script from the space-separated words in the Keyword column.
	/// </summary>
	public class treemenu : common0
	{
		public string ScriptBlock="<script></script>";
		void Page_Load()
		{
			if (!IsPostBack)
			{
				string root="javascript:open_dir(\"\")";

				string str="foldersTree=gFld('<b>" + get_hidden_value("dir") + "</b>', '" + root + "')\n";

				str+="foldersTree.iconSrc =ICONPATH+'empty.gif'\n";
						
			
				
				ArrayList mylist=new ArrayList();
				
				//get all keywords
				DataTable keywords_dt=get_table("select distinct Keyword from " + TableName() + " where " + basic_sql());
				for (int no=0;no<keywords_dt.Rows.Count;no++)
				{
					string keyword="";
					// A keyword that cannot be cast to string is treated as empty.
					try{
					keyword=(string) keywords_dt.Rows[no][0];
					}catch(Exception){}
					// Every word prefix becomes a folder: "a b c" gives "a", "a b" and "a b c".
					// Empty words from repeated spaces are skipped.
					string[] words=keyword.Split(new Char[] {' '});
					string directory="";
					
					// get all items appear in keywords.
					for (int looper=0;looper<words.Length;looper++)
						if (words[looper].Length>0)
						{
							if (looper!=0) directory+=" ";
							directory+=words[looper];
							if (!mylist.Contains(directory))
								mylist.Add(directory);
						}


				}
				// Sorted by character code, each folder comes after its parent and before the next root.
				mylist.Sort(StringComparer.Ordinal);

				// A node's variable is E + root index + depth. A child attaches to the node one
				// level up under the current root, which relies on the sort above.
				int treei=-1;
				for (int i=0;i<mylist.Count;i++)
				{
					string[] ss=((string)mylist[i]).Split(new Char[] {' '});
					int len=ss.Length;
					if (len==1)
					{
						treei++;
						// Encoded twice: once for the open_dir string, and again because addr
						// itself sits in a quoted script string.
						string addr="javascript:open_dir(\"" + Js(Js(System.Web.HttpUtility.HtmlDecode(ss[0]))) + "\")";				
						str+="E"+treei+"0=insFld(foldersTree, gFld('"+Js(ss[0])+"','" + addr + "'))\n";					
					}
					else if (len>1)
					{
						string addr="javascript:open_dir(\"" +Js(Js(System.Web.HttpUtility.HtmlDecode((string)mylist[i]))) + "\")";						
						str+="E"+treei+(len-1)+"=insFld(E"+treei+(len-2)+", gFld('"+Js(ss[len-1])+"','" + addr + "'))\n";
					}

				}

				ScriptBlock="<script>"+str+"</script>";
			}
		}

		// Text for a quoted string of the script; & and % too, as the tree script writes the link
		// into an HTML attribute and a javascript: link decodes %.
		static string Js(string s)
		{
			return System.Web.HttpUtility.JavaScriptStringEncode(s).Replace("&", "\\u0026").Replace("%", "\\u0025");
		}
	}
}
