/*
 * Reads the signed-in user's identity and builds and runs OleDb queries against that user's table
 * and the VM_User and VM_Department tables. User.Identity.Name is a semicolon-separated record:
 * field 0 is the user name, field 1 the table name, fields 2 to 7 are "1"/other flags, and field 8
 * is the category name. Filters are built as SQL text: basic_sql and keyword_sql add group_sql,
 * which reads the user's groups from VM_User after following the SameAs redirection. Information
 * holds HTML-encoded XML, so LIKE patterns on it are HTML-encoded before use, and
 * get_xml_information decodes the text before parsing it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using System.IO;

namespace IXRANEX
{
 public partial class base_page
  {
			protected int db_type(){return (int)Application["VmDBType"];}  
			/// <summary>
			/// Each OleDb helper below gets its connection here, keyed by the user name taken from
			/// the identity.
			/// </summary>
			protected OleDbConnection GetCnn(){return GetCnn0(UserName());}
			protected SqlConnection GetCnn2(){return new SqlConnection((string)Application["VmInformationCenterDB"]);}
			/// <summary>
			/// Returns the same application entry that GetCnn2 uses as its connection string.
			/// </summary>
			protected Object MonitorObject(){return Application["VmInformationCenterDB"];}

        /// <summary>
        /// True only when field n is exactly "1". Any other text is false. Example: for
        /// "bob;News;1;0;...", may_post is true and may_modify is false. An index past the last
        /// field throws IndexOutOfRangeException.
        /// </summary>
        private bool is_identity_true(int n){
			string identity= User.Identity.Name;
			string flag =  identity.Split(';')[n];
			if (flag =="1") return true; else return false;
		}
		protected string UserName(){
			string identity= User.Identity.Name;
			return identity.Split(';')[0];
		}
		protected string TableName0(){
			string identity= User.Identity.Name;
			return identity.Split(';')[1];
		}
		/// <summary>
		/// Brackets let table names containing spaces work inside SQL text.
		/// </summary>
		protected string TableName(){
			string identity= User.Identity.Name;
			return "[" + identity.Split(';')[1] + "]";
		}
		protected bool may_post(){return is_identity_true(2);}
		protected bool may_modify(){return is_identity_true(3);}
		protected bool is_forum(){return is_identity_true(4);}
		protected bool may_super(){return is_identity_true(5);}
		protected bool may_group(){return is_identity_true(6);}
		protected bool may_individual(){return is_identity_true(7);}
		protected string category_name()
		{string identity= User.Identity.Name;
		 return identity.Split(';')[8];
		}
		/// <summary>
		/// Strips as many leading characters as the category name has, then leading spaces.
		/// Example: table "Sales East" with category "Sales" gives "East". A category longer than
		/// the table name makes Remove throw.
		/// </summary>
		protected string department_name(){
			string tbname = TableName0();
			string cat_name =  category_name();
			string dept_name = tbname.Remove(0,cat_name.Length);
			dept_name = dept_name.TrimStart();
			return dept_name;
		}

		/// <summary>
		/// Doubles single quotes so text can sit inside a '...' SQL literal. Null becomes "".
		/// </summary>
		private string escape_quote(string text)
		{
			if (text==null) return "";
			return text.Replace("'","''");
		}

		/// <summary>
		/// OleDb binds '?' placeholders by position, so this single integer parameter fills the
		/// first '?' in sql. A non-numeric id makes int.Parse throw FormatException.
		/// </summary>
		private OleDbCommand id_command(string sql,string id)
		{
			OleDbCommand cmd=new OleDbCommand(sql,GetCnn());
			cmd.Parameters.Add("",OleDbType.Integer).Value=int.Parse(id);
			return cmd;
		}

		private DataTable id_table(string sql,string id)
		{
			OleDbDataAdapter adapter1=new OleDbDataAdapter(id_command(sql,id));
			DataTable dt=new DataTable();
			adapter1.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Matches the element &lt;tag&gt;id&lt;/tag&gt; anywhere in Information. Example: tag
		/// "S_N" and id "12" give '%&lt;S_N&gt;12&lt;/S_N&gt;%'. HtmlEncode then turns the angle
		/// brackets into entities so the pattern matches the encoded stored text.
		/// </summary>
		protected bool id_existed(string tag,string id)
		{
			string substr="'%<" + escape_quote(tag) + ">"+ escape_quote(id) + "</" + escape_quote(tag) + ">%'";
			substr = Server.HtmlEncode(substr);
			string sql = "select Information from " + TableName() + " where Information Like " + substr;
			return tb_existed(sql);
		}
		
		protected bool id_existed(string tag,string id,string exclude_msgid)
		{
			string substr="'%<" + escape_quote(tag) + ">"+ escape_quote(id) + "</" + escape_quote(tag) + ">%'";
			substr = Server.HtmlEncode(substr);
			// The ID<>? placeholder comes before the LIKE text, so the one parameter from
			// id_command binds to ID and that row is skipped.
			string sql = "select Information from " + TableName() + " where ID<>? AND Information Like " + substr;
			return tb_existed(id_command(sql,exclude_msgid));
		}

		protected bool title_existed(string title)
		{
			string sql = "select Title from " + TableName() + " Where Title=?";
			return tb_existed(sql,title);
		}
		protected bool title_existed(string title,string QID)
		{
			// Parameters are added in placeholder order: title first, then ID.
			string sql = "select Title from " + TableName() + " Where Title=? AND ID<>?";
			OleDbCommand cmd=new OleDbCommand(sql , GetCnn());
			cmd.Parameters.Add("",OleDbType.BSTR).Value=title;
			cmd.Parameters.Add("",OleDbType.Integer).Value=int.Parse(QID);
			return tb_existed(cmd);
		}
		/// <summary>
		/// If Information is not a string, the cast fails and info stays "". Loading an empty
		/// string then throws XmlException. Setting XmlResolver to null stops external DTDs and
		/// entities from being fetched.
		/// </summary>
		protected XmlDocument get_xml_information(DataRow row)
		{
			string info="";
			try{
                info = HttpUtility.HtmlDecode((string)row["Information"]);
				}
            catch  (Exception){}
        	XmlDocument XmlDoc1=new XmlDocument();
        	XmlDoc1.XmlResolver = null;
        	XmlDoc1.Load(new StringReader(info));
        	return XmlDoc1;
		}

		protected DataTable get_table(string sql){return GetTable(sql , GetCnn());}
		protected DataTable get_table(string sql,DateTime dt1,DateTime dt2){return GetTable(sql , dt1 , dt2 , GetCnn());}
		/// <summary>
		/// Returns null when the ID query value is not an integer or no row matches. basic_sql
		/// limits the match to titled rows in the user's visible groups.
		/// </summary>
		protected DataRow get_row()
		{	int id;
			if (!int.TryParse(Request.QueryString["ID"], out id))
				return null;
			string sql = "select * from " + TableName() + " where " + basic_sql() + " AND ID=" + id;
			DataTable dt=get_table(sql);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}
		protected DataRow get_row(string sql)
		{	
			DataTable dt=get_table(sql);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}
		protected DataRow get_row(int pid)
		{	
			// Matches on PID only, with no title or group filter.
			DataTable dt=get_table("select * from " + TableName() + " Where PID=" + pid);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}

		/// <summary>
		/// A null tbname means the current user's table. Any other name is wrapped in brackets.
		/// </summary>
		protected DataRow get_row(string tbname,string id)
		{
			string table_name=null;
			if (tbname== null)
				table_name = TableName();
			else
				table_name = "[" + tbname + "]";
			DataTable dt=id_table("select * from " + table_name + " Where ID=?", id);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}

		protected DataRow get_row(string tbname, int pid,string keyword)
		{
			// tbname goes into the SQL as given, without the brackets the overload above adds.
			string substr="select * from " + tbname + " Where PID="+ pid ;
			string info_part=keyword_sql(keyword);
			if (info_part!="") substr = substr + " AND " + info_part;
			DataTable dt=get_table(substr);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}

		protected DataRow get_row(string tbname,int pid,string tag,string value)
		{
			// Uses the same encoded <tag>value</tag> pattern as id_existed, with PID and the group
			// filter added.
			string substr0="'%<" + escape_quote(tag) + ">"+ escape_quote(value) + "</" + escape_quote(tag) + ">%'";
			string substr1=HttpUtility.HtmlEncode(substr0);
			string substr="select * from " + tbname + " Where PID="+ pid + " AND Information Like " + substr1;
			string group_part=group_sql();
			if (group_part!="")
				substr = substr + " AND " + group_part;
			DataTable dt=get_table(substr);
			if (dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}

		/// <summary>
		/// Always starts with the non-empty-title condition. The group part is left off only when
		/// group_sql returns "", which happens when the user's groups include "*".
		/// </summary>
		protected string basic_sql()
		{
			string info_part="";
			info_part = info_part + " (Title<>'' AND Title Is NOT Null)";
			string group_part=group_sql();
			if (group_part!="")
				info_part = info_part + " AND " + group_part;
			return info_part;
		}

		/// <summary>
		/// Each input is decoded and split into words by get_items. Every word becomes an ANDed
		/// LIKE on its field, and the three fields are then ANDed together. Example: title "a b"
		/// gives " Title LIKE '%a%' AND Title LIKE '%b%'". Returns "" when all inputs yield no
		/// words. No group filter is added.
		/// </summary>
		protected string title_dir_content_sql(string title ,string dir,string content)
		{
            string info_part="";
			string title2=HttpUtility.HtmlDecode(title);
			string dir2=HttpUtility.HtmlDecode(dir);
			string content2=HttpUtility.HtmlDecode(content);
            ArrayList AL_title=get_items(title2);
            ArrayList AL_key=get_items(dir2);
			ArrayList AL_content=get_items(content2);
            string str_title=HttpUtility.HtmlEncode(create_sql_where("Title",AL_title));
            string str_dir=HttpUtility.HtmlEncode(create_sql_where("Keyword",AL_key));
            string str_content=HttpUtility.HtmlEncode(create_sql_where("Information",AL_content));
            // create_sql_where output starts with a space, so " AND" needs no trailing space.
            if (str_title!="")
                if (info_part!="")
                    info_part = info_part + " AND" + str_title;
                else
                    info_part = str_title;
            if (str_dir!="")
                if (info_part!="")
                    info_part = info_part + " AND" + str_dir;
                else
                    info_part = str_dir;
            if (str_content!="")
                if (info_part!="")
                    info_part = info_part + " AND" + str_content;
                else
                    info_part = str_content;
			return info_part;
		}

		protected string dir_sql(string dirword)
		{
            // Starts from basic_sql, so the result is never empty.
            string info_part= basic_sql ();
            ArrayList AL_key=get_items(dirword);
            string str_dir=HttpUtility.HtmlEncode(create_sql_where("Keyword",AL_key));
            if (str_dir!="" )
                    info_part = info_part + " AND " + str_dir;
			return info_part;
		}

		/// <summary>
		/// Each non-empty word must appear in Title, Keyword or Information, and the words are
		/// ANDed. Example: "x y" gives two OR-groups joined by AND. The text is encoded before the
		/// group part is appended, so group values stay unencoded.
		/// </summary>
		protected string keyword_sql(string kw)
		{
			string kw2=HttpUtility.HtmlDecode(kw);
			ArrayList AL=get_items(kw2);
			string info_part="";
			for (int i=0;i<AL.Count;i++)
			{string str = (string) AL[i];
			 if (str.Length>0)
				{
				string substr="'%" + escape_quote(str) + "%'";
				if (info_part=="")
					info_part = " (Title LIKE " + substr + " OR Keyword LIKE "+ substr + " OR Information LIKE " + substr + ")";
				else
					info_part = info_part + " AND (Title LIKE " + substr + " OR Keyword LIKE "+ substr + " OR Information LIKE " + substr + ")";
				}
			}
			info_part=HttpUtility.HtmlEncode(info_part);
			string group_part=group_sql();
			if (group_part!="")
				if (info_part!="")
					info_part = info_part + " AND " + group_part;
				else
					info_part = group_part;
			return info_part;
		}

		/// <summary>
		/// Splits on single spaces without decoding or encoding. Searches only Title and
		/// Information.
		/// </summary>
		protected string keyword_sql_old1(string kw)
		{	string[] kws=kw.Split(' ');
			string info_part="";
			for (int i=0;i<kws.Length;i++)
			 if(kws[i].Length>0)
				{string substr="'%" + escape_quote(kws[i]) + "%'";
				if (info_part=="")
					info_part = " (Title LIKE " + substr + " OR Information LIKE " + substr + ")";
				else
					info_part = info_part + " AND (Title LIKE " + substr + " OR Information LIKE " + substr + ")";
				}
			string group_part=group_sql();
			if (group_part!="")
				if (info_part!="")
					info_part = info_part + " AND " + group_part;
				else
					info_part = group_part;
			return info_part;
		
		}

		/// <summary>
		/// The % on both sides of kw inside each element allows partial matches. Example: "12"
		/// matches &lt;S_N&gt;A123&lt;/S_N&gt;. The three tag tests are ORed. No group filter is
		/// added.
		/// </summary>
		protected string hrs_sql(string kw)
		{
			string kw2=escape_quote(kw);
			string substr1="'%<H_R_S>%" + kw2 + "%</H_R_S>%'";
			substr1=HttpUtility.HtmlEncode(substr1);
			string substr2="'%<S_N>%" + kw2 + "%</S_N>%'";
			substr2=HttpUtility.HtmlEncode(substr2);
			string substr3="'%<G_N>%" + kw2 + "%</G_N>%'";
			substr3=HttpUtility.HtmlEncode(substr3);
			string total_substr ="(Information Like " + substr1 + " OR Information Like " + substr2 + " OR Information Like " + substr3 + ")";
			return total_substr;
		}

		/// <summary>
		/// Each space-separated word adds one ORed hrs_sql condition. Consecutive spaces yield an
		/// empty word, whose condition matches any row containing one of the three tags.
		/// </summary>
		protected string hrs_sql2(string kw)
		{
			string[] kws=kw.Split(' ');
			string result="";
			for (int i=0;i<kws.Length;i++)
			{if (i!=0) result+= " OR ";
			result += hrs_sql(kws[i]);
			}
			return result;
		}
		
		
		/// <summary>
		/// Leading space included. An empty list gives "".
		/// </summary>
		private string create_sql_where(string Field , ArrayList AL)
		{
			string clause="";
			for (int i=0;i<AL.Count;i++)
			{string word=(string) AL[i];
			 string pattern=	"'%" + escape_quote(word) + "%'";
			 if (clause=="")
			 	clause=" " + Field  + " LIKE " + pattern;
			 else
			  	clause = clause + " AND " + Field + " LIKE " + pattern;
			}
			return clause;
		}


		/// <summary>
		/// With no VM_User row, only ungrouped rows qualify. Example: Group "A,B" gives " ([Group]
		/// Is NULL OR [Group]='' OR [Group]='A' OR [Group]='B')". Empty entries from ",," are
		/// skipped. A "*" entry removes the filter entirely.
		/// </summary>
		private string group_sql()
		{string group_part=" ([Group] Is NULL OR [Group]='')";
		 string[] ids =get_group_ids();
		 if (ids!=null)
		 {group_part=" ([Group] Is NULL OR [Group]=''";
		  for (int i=0;i<ids.Length;i++)
		  		{if (ids[i]=="*") return "";
		   		 if (ids[i]!="")
		   		 	group_part = group_part + " OR [Group]='" + escape_quote(ids[i]) + "'";
		   		}
		  group_part=group_part + ")";
		 }
		 return group_part;
		}

		/// <summary>
		/// Looks up the SameAs-resolved user. A non-string Group value fails the cast and leaves
		/// "", which splits to [""] and so allows only ungrouped rows.
		/// </summary>
		private string[] get_group_ids()
		{string username=get_sameas_username(UserName());
		 DataTable dt=get_table("select [Group] from VM_User Where Username='" + escape_quote(username) + "'");
		 if (dt.Rows.Count>0)
			 { string groups="";
			   try
				{groups=(string) dt.Rows[0]["Group"];
				 }
			  catch (Exception){}
			 if (groups!=null)
			 	return groups.Split(',');
			 else
			 	return null;
			 }
		 else
		 	return null;
		}

		/// <summary>
		/// A non-empty SameAs value replaces the name. An empty value, or any exception from the
		/// lookup or cast, keeps the original name.
		/// </summary>
		protected string get_sameas_username(string username)
		{try
			{string sameas=(string) get_db_object("select SameAs from VM_User Where Username='" + escape_quote(username) + "'", GetCnn());
			 if (sameas!="")
				return sameas;
			 }
			catch  (Exception){}
		 return username;
		}

        

		/// <summary>
		/// Loads every row and is true only when the count is strictly below Num. Example: Num 100
		/// with 99 rows is true, and with 100 rows is false.
		/// </summary>
		protected bool within_limit(int Num)
		{DataTable dt=get_table("select * from "+ TableName());
		 int num=0;
		 if (dt.Rows.Count>0)
		 	num=dt.Rows.Count;
		 if (num<Num)
		 	return true;
		 else
		 	return false;
		}

	
		/// <summary>
		/// VE is the name of a password column. Super, forum and "Administrator" users never need
		/// one. The row ID comes from the first grid cell. An empty or non-string value means no
		/// password is needed, and a missing row means one is.
		/// </summary>
		protected bool need_pw(DataGridCommandEventArgs e,string VE)
		{if (may_super()) return false;
		 if (is_forum()) return false;
		 string identity =User.Identity.Name;
	     string username = identity.Split(';')[0];
		 if(username=="Administrator") return false;
		 DataTable dt = id_table("select " + VE + " from " + TableName() + " Where ID=?", e.Item.Cells[0].Text);
		 if (dt.Rows.Count>0)
			{
			 string PW="";
			 try{
				PW=(string)dt.Rows[0][VE];
				}
			 catch(Exception){}
			 if (PW.Length==0)
			 	return false;
			}
		 return true;
		}

		/// <summary>
		/// Super users always match. The stored value is HTML-decoded before an exact comparison.
		/// Null or non-string values become "", so an empty store matches an empty input.
		/// </summary>
		protected bool match_pw(object input , object stored)
		{if (may_super()) return true;
		 string PW_input="";
		 try{
			 	if (input!=null)
					PW_input=(string) input;
				}
			 catch(Exception){}
		 string PW="";
		 try{
			 	if (stored!=null)
					PW=HttpUtility.HtmlDecode((string)stored);
				}
			 catch(Exception){}
		 if (PW==PW_input)
		 	 return true;
		 else
		 	 return false;
		}


		/// <summary>
		/// Needs a numeric ID and a PW query value matching PWView. Example: with PWView empty and
		/// no PW parameter, both sides are "", so viewing is allowed.
		/// </summary>
		protected bool may_view()
		{
			int id;
			if (!int.TryParse(Request.QueryString["ID"], out id))
				return false;
		 	DataTable dt = get_table("select * from " + TableName() + " Where ID=" + id);
			if (dt.Rows.Count>0 && match_pw(Request.QueryString["PW"] , dt.Rows[0]["PWView"]))
				 return true;
			return false;
		}

		/// <summary>
		/// Returns 0 on any failure, such as no row, a bad cell text or a non-int PID.
		/// </summary>
		protected int get_pid(DataGridCommandEventArgs e)
		{int pid=0;
		 try
		 {pid =(int) id_table("select PID from " + TableName() + " where ID=?" , e.Item.Cells[0].Text).Rows[0][0];
		 }
		 catch(Exception){}
		 return pid;
		}

		/// <summary>
		/// ExecuteNonQuery needs an open connection, unlike adapter Fill. The finally block closes
		/// it even when the update throws.
		/// </summary>
		protected void visit_increase(DataGridCommandEventArgs e)
		{    OleDbConnection Conn =GetCnn();
			OleDbCommand cmd=new OleDbCommand("update " + TableName() + " set Visit=Visit+1 where ID=?",Conn);
			cmd.Parameters.Add("",OleDbType.Integer).Value=int.Parse(e.Item.Cells[0].Text);
			Conn.Open();
			try { cmd.ExecuteNonQuery(); }
			finally { Conn.Close(); }
		}

		/// <summary>
		/// where is raw text placed after the table name. Each row's Information XML is read with
		/// GetItem at element id, and the earliest date is kept, truncated to midnight. Example:
		/// 2/5 10:00 and 1/5 08:00 give 1/5 00:00. No rows gives today at midnight. An unparsable
		/// date throws.
		/// </summary>
		protected DateTime get_first_date(string where,string id)
		{DateTime date1=DateTime.Now;
		 string sql="select Information from " + TableName() + " " + where ;	
		 DataTable dt0 = GetTable(sql, GetCnn());
		 if (dt0.Rows.Count>0)
			for (int i=0;i<dt0.Rows.Count;i++)
			  {XmlDocument XmlDoc1=get_xml_information(dt0.Rows[i]);
			   DateTime dt=DateTime.Parse(GetItem(XmlDoc1,id));				
			   if(i==0)
				date1=dt;
			   if(dt<date1)
				date1=dt;
			  }	
		 return (new DateTime(date1.Year,date1.Month,date1.Day));
			
		}

		/// <summary>
		/// Keeps the latest date, extended to 23:59:59.999 so it can serve as an inclusive upper
		/// bound. No rows gives the end of today.
		/// </summary>
		protected DateTime get_last_date(string where,string id)
		{DateTime date1=DateTime.Now;
		 string sql="select Information from " + TableName() + " " + where ;	
		 DataTable dt0 = GetTable(sql, GetCnn());
		 if (dt0.Rows.Count>0)
			for (int i=0;i<dt0.Rows.Count;i++)
			  {XmlDocument XmlDoc1=get_xml_information(dt0.Rows[i]);
			   DateTime dt=DateTime.Parse(GetItem(XmlDoc1,id));				
			   if(i==0)
				date1=dt;
			   if(dt>date1)
				date1=dt;
			  }	
		 return (new DateTime(date1.Year,date1.Month,date1.Day,23,59,59,999));
			
		}

		/// <summary>
		/// Smallest integer across matching rows, or 0 when none match. Non-numeric text throws.
		/// </summary>
		protected int get_first_int(string  where,string id)
		{int num=0;
		 string sql="select Information from " + TableName() + " " + where ;	
		 DataTable dt0 = GetTable(sql, GetCnn());
		 if (dt0.Rows.Count>0)
			for (int i=0;i<dt0.Rows.Count;i++)
			  {XmlDocument XmlDoc1=get_xml_information(dt0.Rows[i]);
			   int value=int.Parse(GetItem(XmlDoc1,id));				
			   if(i==0)
				num=value;
			   if(value<num)
				num=value;
			  }	
		 return num;
		}

		/// <summary>
		/// Largest integer across matching rows, or 0 when none match.
		/// </summary>
		protected int get_last_int(string where,string id)
		{int num=0;
		 string sql="select Information from " + TableName() + " " + where ;	
		 DataTable dt0 = GetTable(sql, GetCnn());
		 if (dt0.Rows.Count>0)
			for (int i=0;i<dt0.Rows.Count;i++)
			  {XmlDocument XmlDoc1=get_xml_information(dt0.Rows[i]);
			   int value=int.Parse(GetItem(XmlDoc1,id));				
			   if(i==0)
				num=value;
			   if(value>num)
				num=value;
			  }	
		 return num;
		}


    /// <summary>
    /// Uses the first row with this PID and splits its decoded Information on CR and LF. Blank
    /// entries, including those between CR and LF pairs, are dropped. The lines are bound to the
    /// named DropDownList, then get_hidden_value("sel") goes on top. With no row the list is left
    /// unchanged.
    /// </summary>
    protected void set_info_to_list(int pid,string listid)
    { DataTable dt=get_table("select Information from " + TableName() + " Where PID=" + pid);
      if (dt.Rows.Count>0)
      {
				string info="";
				try{
                info = HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
				}
            	catch  (Exception){}
        	string[] lst=(info.Split(new char[]{'\r','\n'}));
			DropDownList dd=(DropDownList) FindControl(listid);
			 ArrayList lst2 =new ArrayList();
			 for (int i=0;i<lst.Length;i++)
			 	if (lst[i].Length>0)
			 		lst2.Add(lst[i]);
		        dd.DataSource = lst2;
		        dd.DataBind();
			dd.Items.Insert(0,get_hidden_value("sel"));	 	
		}
    } 

    /// <summary>
    /// Same as above, without the extra top item.
    /// </summary>
    protected void set_info_to_list_no_sel(int pid,string listid)
    { DataTable dt=get_table("select Information from " + TableName() + " Where PID=" + pid);
      if (dt.Rows.Count>0)
      {
				string info="";
				try{
                info = HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
				}
            	catch  (Exception){}
        	string[] lst=(info.Split(new char[]{'\r','\n'}));
			DropDownList dd=(DropDownList) FindControl(listid);
			 ArrayList lst2 =new ArrayList();
			 for (int i=0;i<lst.Length;i++)
			 	if (lst[i].Length>0)
			 		lst2.Add(lst[i]);
		        dd.DataSource = lst2;
		        dd.DataBind();
		}
    }    

    /// <summary>
    /// Same as above, with get_hidden_value(insert) placed at the top.
    /// </summary>
    protected void set_info_to_list(int pid,string listid,string insert)
    { DataTable dt=get_table("select Information from " + TableName() + " Where PID=" + pid);
      if (dt.Rows.Count>0)
      {
				string info="";
				try{
                info = HttpUtility.HtmlDecode((string)dt.Rows[0]["Information"]);
				}
            	catch  (Exception){}
        	string[] lst=(info.Split(new char[]{'\r','\n'}));
			DropDownList dd=(DropDownList) FindControl(listid);
			 ArrayList lst2 =new ArrayList();
			 for (int i=0;i<lst.Length;i++)
			 	if (lst[i].Length>0)
			 		lst2.Add(lst[i]);
		        dd.DataSource = lst2;
		        dd.DataBind();
			dd.Items.Insert(0,get_hidden_value(insert));	 	
		}
    } 

    /// <summary>
    /// field names a VM_User column: "*" grants all, "-" grants none, and anything else goes to
    /// IsIn. A missing user row gives false.
    /// </summary>
    protected bool permission(string tb, string field)
		{string username=get_sameas_username(UserName());
		 DataTable dt=get_table("select * from VM_User Where Username='" + escape_quote(username) + "'"); 
		 if (dt.Rows.Count>0)
			{string tbs=(string) dt.Rows[0][field];
		     if (tbs=="*") return true;
			 if (tbs=="-") return false;
		     return IsIn(tb,tbs);
			}
		  else
		     return false;
		}

    /// <summary>
    /// Same rule, checking category and department through is_in.
    /// </summary>
    protected bool permission(string cat,string dep, string field)
		{string username=get_sameas_username(UserName());
		 DataTable dt=get_table("select * from VM_User Where Username='" + escape_quote(username) + "'"); 
		 if (dt.Rows.Count>0)
			{string tbs=(string) dt.Rows[0][field];
		     if (tbs=="*") return true;
			 if (tbs=="-") return false;
		     return is_in(cat,dep,tbs);
			}
		  else
		     return false;
		}

    /// <summary>
    /// True when the query returns at least one row.
    /// </summary>
    protected bool tb_existed(string sql)
		 {DataTable dt1=GetTable(sql , GetCnn());
		  if (dt1.Rows.Count>0)
           return true;
          else
           return false;
		 }
    /// <summary>
    /// The text binds as BSTR to the single '?' in sql.
    /// </summary>
    protected bool tb_existed(string sql,string txt)
		 {
		  OleDbCommand cmd=new OleDbCommand(sql , GetCnn());
		  cmd.Parameters.Add("",OleDbType.BSTR).Value=txt;
		  return tb_existed(cmd);
		 }

    /// <summary>
    /// tbname is inserted as given. The command has no parameters.
    /// </summary>
    protected bool tag_value_existed(string tbname,string tag,string value)
		{ string substr="'%<" + escape_quote(tag) + ">"+ escape_quote(value) + "</" + escape_quote(tag) + ">%'";
		  string substr2=HttpUtility.HtmlEncode(substr);
		  string sql="select Information from " + tbname + " where Information like " + substr2;
		  OleDbCommand cmd=new OleDbCommand(sql,GetCnn());
          return tb_existed(cmd);
		}

    /// <summary>
    /// exclude_msgid fills the ID&lt;&gt;? placeholder, which precedes the LIKE text.
    /// </summary>
    protected bool tag_value_existed(string tbname,string exclude_msgid,string tag,string value)
		{ string substr="'%<" + escape_quote(tag) + ">"+ escape_quote(value) + "</" + escape_quote(tag) + ">%'";
		  string substr2=HttpUtility.HtmlEncode(substr);
		  string sql="select Information from " + tbname + " where ID<>? AND Information like " + substr2;
		  OleDbCommand cmd=id_command(sql,exclude_msgid);
          return tb_existed(cmd);
		}

    /// <summary>
    /// The first result column supplies the item text. DataValueField is not set here.
    /// </summary>
    protected void sql_2_dropdownlist(OleDbCommand cmd,string id)
      {
		  OleDbDataAdapter adapter1 = new OleDbDataAdapter(cmd);
		  DataSet ds1=new DataSet();
		  adapter1.Fill(ds1);
          DropDownList dd=(DropDownList) FindControl(id);
		  dd.DataSource = ds1.Tables[0].DefaultView;
		  dd.DataTextField = ds1.Tables[0].Columns[0].ColumnName;
          dd.DataBind();
      }
    protected void sql_2_dropdownlist(string sql,string id)
      {
		  OleDbCommand cmd=new OleDbCommand(sql,GetCnn());
		  sql_2_dropdownlist(cmd , id);
      }
    protected void sql_2_dropdownlist(string sql,string txt,string id)
      {
		  OleDbCommand cmd=new OleDbCommand(sql,GetCnn());
		  // Binds txt as VarWChar to the one '?' in sql.
		  cmd.Parameters.Add("",OleDbType.VarWChar).Value=txt;
		  sql_2_dropdownlist(cmd , id);
      }
      
	/// <summary>
	/// Expects "Category/Department". Example: "Sales/East" looks up that pair's AutoID. Parts
	/// after the second are ignored, and fewer than two parts or no match gives 0.
	/// </summary>
	protected int get_department_id(string name) 
	{string[] list=name.Split('/');
	 if (list.Length>1)
		{string sql="select AutoID from VM_Department where Category='" + escape_quote(list[0]) + "' AND Department='" + escape_quote(list[1]) + "'";
		 object obj=get_db_object(sql,GetCnn());
		 if (obj!=null)
			return (int) obj;				 	
		}
	 return 0;
	}

	/// <summary>
	/// Inverse of get_department_id, giving "Category/Department". Any failure, including a
	/// non-numeric id, gives "".
	/// </summary>
	protected string get_department_name(string id) 
	{string sql="select * from VM_Department where AutoID=?";
		try {DataTable dt=id_table(sql,id);
			if (dt.Rows.Count>0)
			{string cat=(string) dt.Rows[0]["Category"];
			 string depart=(string) dt.Rows[0]["Department"];
			 return cat + "/" + depart;
			}
		}
		catch  (Exception){}
	 return "";
	}
	/// <summary>
	/// Uses UserName directly, not the SameAs user. Empty options are replaced by
	/// &lt;root&gt;&lt;/root&gt;, which is saved back at once. No user row gives null.
	/// </summary>
	protected XmlDocument get_user_options()
		{
			DataTable dt = get_table ( "select Options from VM_User where Username='" + escape_quote(UserName()) + "'");
			if (dt.Rows.Count>0)
			{string options="";
			 try
				{options = HttpUtility.HtmlDecode((string)dt.Rows[0]["Options"]);}
			 catch  (Exception){}
			 if(options.Length!=0)
				{
				XmlDocument XmlDoc1=new XmlDocument();
				XmlDoc1.XmlResolver = null;
	        	XmlDoc1.Load(new StringReader(options));
				return XmlDoc1;
				}
			 else
				{XmlDocument XmlDoc1=new XmlDocument();
				 string str="<root></root>";
				 XmlDoc1.Load(new StringReader(str));
				 set_user_options(XmlDoc1);
				 return XmlDoc1;
				}
		    }
	        else
		      return null;
		}

	/// <summary>
	/// The XML is stored HTML-encoded. Parameters are added in placeholder order: Options, then
	/// Username.
	/// </summary>
	protected void set_user_options(XmlDocument doc)
		{
			
		    StringWriter txtwriter=new StringWriter();
            doc.Save(txtwriter);
		    string outxml=txtwriter.ToString();
		    OleDbConnection cnn= GetCnn();
		    OleDbCommand cmd=new OleDbCommand("update VM_User set Options=? where Username=?",cnn);
		    cmd.Parameters.Add("",OleDbType.BSTR).Value=HttpUtility.HtmlEncode(outxml);
		    cmd.Parameters.Add("",OleDbType.BSTR).Value=UserName();
			cnn.Open();
					
		    try { cmd.ExecuteNonQuery(); }
		    finally { cnn.Close(); }
		}
	/// <summary>
	/// Returns "" when the user has no VM_User row.
	/// </summary>
	protected string get_user_options_item(string tag)
		{
			XmlDocument doc=get_user_options();
			if (doc!=null)
				return GetItem(doc,tag);
			else
				return "";
		}
	/// <summary>
	/// Read, modify, write back. Nothing happens when the user row is missing.
	/// </summary>
	protected void set_user_options_item(string tag,string value)
		{
			XmlDocument doc=get_user_options();
			if (doc!=null)
				{ModifyAddItem(doc,tag,value);
				 set_user_options(doc);
				}
		}
  
 }//end of class
}
