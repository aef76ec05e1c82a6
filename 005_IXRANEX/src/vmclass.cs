/*
 * Handles DataGrid row commands and form setup for pages built on base_page, and checks a
 * machine-bound key file in VmObject. Most grid handlers read the record ID from the clicked
 * item's first cell and query the table named by TableName(). They then redirect to an open,
 * modify or plugin page, going through password.aspx when need_pw reports a view or edit password.
 * base_page also fills form controls from a data row and keeps a wizard step in a hidden field,
 * and base0 wraps those helpers as properties and adds a direct login. VmObject derives a
 * sixteen-digit machine code from the C: disk size and adapter MAC addresses, validates a hex key
 * file against it, and gates callers on a relation between bytes of two caller-supplied arrays.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Security.Cryptography;
using System.Management;
namespace IXRANEX
{
	//////////////////////////// base0 ///////////////

	public partial class base_page
	{
		/// <summary>
		/// Action=Open tells password.aspx to continue to open1.aspx after the password check; this
		/// redirect, unlike the plugin variant, is rooted at ../search.
		/// </summary>
		protected void grid_open_information(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(need_pw(e, "PWView"))
				Response.Redirect("../search/password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Open&Link=open1.aspx");
			else Response.Redirect("../search/open1.aspx?ID="+e.Item.Cells[0].Text);
		}
		protected void grid_open_information_with_plugin(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int pluginid=get_pid(e);
			// A plugin id of 0 ends the handler with no redirect.
			if(pluginid==0) return;
			string path=(string)get_db_object("select Path from VM_Plugin where ID="+pluginid, GetCnn());
			string link=virtual_path(path);
			// Unlike grid_open_information, the password page here is resolved relative to the
			// current directory.
			if(need_pw(e, "PWView"))
				Response.Redirect("password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Open&Link="+link);
			else Response.Redirect(link+"?ID="+e.Item.Cells[0].Text);
		}
		protected bool is_outside_link(string link)
		{
			string headhttp=""; try{headhttp=link.Substring(0,7);}catch(Exception){}
			string headftp=""; try{headftp=link.Substring(0,6);}catch(Exception){}
			string headhttps=""; try{headhttps=link.Substring(0,8);}catch(Exception){}
			if(headhttp.ToUpper()=="HTTP://" || headftp.ToUpper()=="FTP://" || headhttps.ToUpper()=="HTTPS://")
				return true;
			return false;
		}
		protected void grid_open_information_with_link(string link, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(is_outside_link(link))
			{
				// The startup script opens the outside link in a new window and history.go(-1)
				// steps the current window back. JavaScriptStringEncode keeps quotes in the link
				// from ending the script string.
				RegisterStartupScript("","<script>window.open('"+HttpUtility.JavaScriptStringEncode(link)+"','_blank');history.go(-1)</script>");
				return;
			}

			string path=virtual_path(link);
			if(need_pw(e, "PWView"))
				Response.Redirect("password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Open&Link="+path);
			else
			{
				// The last five characters choose how the ID is added: "p.aspx" gets "?ID=",
				// "p.aspx?x=1" gets "&ID=", and anything else, such as "d.pdf", is redirected
				// without an ID. A link under five characters makes Substring throw.
				string txt=link.Substring(link.Length-5);
				if(txt.ToUpper()==".ASPX")
					Response.Redirect(path+"?ID="+e.Item.Cells[0].Text);
				else if(path.ToUpper().IndexOf(".ASPX?")!=-1)
					Response.Redirect(path+"&ID="+e.Item.Cells[0].Text);
				else
					Response.Redirect(path);
			}
		}

		/// <summary>
		/// Same routing as the local branch of grid_open_information_with_link, with no
		/// outside-link test.
		/// </summary>
		protected void grid_open_information_with_local_link(string link, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string path=virtual_path(link);
			if(need_pw(e, "PWView"))
				Response.Redirect("password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Open&Link="+path);
			else
			{
				string txt=link.Substring(link.Length-5);
				if(txt.ToUpper()==".ASPX")
					Response.Redirect(path+"?ID="+e.Item.Cells[0].Text);
				else if(path.ToUpper().IndexOf(".ASPX?")!=-1)
					Response.Redirect(path+"&ID="+e.Item.Cells[0].Text);
				else
					Response.Redirect(path);
			}
		}
		protected void grid_open_link(System.Web.UI.WebControls.DataGridCommandEventArgs e, string tag)
		{
			DataTable tb=get_table("select * from "+TableName()+" Where ID="+e.Item.Cells[0].Text);
			if(tb.Rows.Count>0)
			{
				XmlDocument doc=get_xml_information(tb.Rows[0]);
				string link=GetItem(doc, tag);
				// A missing row or an empty tag value does nothing.
				if(link.Length>0) document_link(link);
			}
		}
		protected void grid_modify_information(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(need_pw(e,"PWEdit"))
				Response.Redirect("../search/password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Modify&Link=modify.aspx");
			else Response.Redirect("../search/modify.aspx?ID="+e.Item.Cells[0].Text);
		}
		protected void grid_modify_information_with_plugin(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int pluginid=get_pid(e);
			if(pluginid==0) return;
			string path=(string)get_db_object("select Path from VM_Plugin where ID="+pluginid, GetCnn());
			// The second argument makes virtual_path target the plugin's modify.aspx.
			string link=virtual_path(path,"modify.aspx");
			if(need_pw(e,"PWEdit"))
				Response.Redirect("password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Modify&Link="+link);
			else Response.Redirect(link+"?ID="+e.Item.Cells[0].Text);
		}
		protected string grid_get_link(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string link="";
			DataTable tb=get_table("select Link from "+TableName()+" Where ID="+e.Item.Cells[0].Text);
			if(tb.Rows.Count>0)
			{
				// The stored Link is HTML-encoded; if the cast fails, for example on DBNull, the
				// catch leaves "".
				try{link=HttpUtility.HtmlDecode((string)tb.Rows[0]["Link"]);}
				catch(Exception){}
			}
			return link;
		}
		protected string get_tag_value(System.Web.UI.WebControls.DataGridCommandEventArgs e, string tag)
		{
			DataTable tb=get_table("select Information from "+TableName()+" Where ID="+e.Item.Cells[0].Text);
			if(tb.Rows.Count>0)
			{
				XmlDocument doc=get_xml_information(tb.Rows[0]);
				return GetItem(doc, tag);
			}
			// Also returned when no row has the ID.
			return "";
		}
		protected string get_information(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataTable tb=get_table("select Information from "+TableName()+" Where ID="+e.Item.Cells[0].Text);
			if(tb.Rows.Count>0) return (string)tb.Rows[0]["Information"];
			return "";
		}
		protected System.Xml.XmlDocument get_information_doc(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataTable tb=get_table("select Information from "+TableName()+" Where ID="+e.Item.Cells[0].Text);
			if(tb.Rows.Count>0)
			{
				return get_xml_information(tb.Rows[0]);
			}
			// Callers must check for null, which means no row matched.
			return null;
		}
		protected void delete_information(System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// With an edit password set, the delete is deferred to password.aspx with
			// Action=Delete; otherwise the string overload deletes at once.
			if(need_pw(e, "PWEdit"))
				Response.Redirect("password.aspx?ID="+e.Item.Cells[0].Text+"&Action=Delete");
			else delete_information(e.Item.Cells[0].Text);
		}
		protected void delete_information(string id)
		{
			OleDbConnection cnn=GetCnn();
			// The ID is bound as a positional OleDb parameter, and finally closes the connection
			// even when the delete throws.
			OleDbCommand cmd=new OleDbCommand("delete from "+TableName()+" where ID=?", cnn);
			cmd.Parameters.AddWithValue("@ID", id);
			cnn.Open();
			try { cmd.ExecuteNonQuery(); }
			finally { cnn.Close(); }
		}
	}
	public partial class base_page
	{
		protected void step_copy()
		{
			// Copies Step into the hidden "step" field so it survives postbacks; without Step the
			// field is unchanged, and a non-numeric Step makes int.Parse throw.
			string txt=Request.QueryString["Step"]; 
			if(txt!=null)
			{
				int st=int.Parse(txt);
				set_hidden_value("step", st.ToString());
			}
		}

		protected void step_inc()
		{
			// Needs an integer already in "step"; for example "2" becomes "3".
			int st=int.Parse(get_hidden_value("step"));
			set_hidden_value("step", (st+1).ToString());
		}
		protected void set_main_title_directorytree(DataRow row)
		{
			// Each field sits in its own try, so a null column or missing control skips only that
			// field. DirectoryTree is filled from the Keyword column.
			try{set_textbox("Title", HttpUtility.HtmlDecode((string)row["Title"]));}
			catch(Exception){}
			try{set_textbox("DirectoryTree", HttpUtility.HtmlDecode((string)row["Keyword"]));}
			catch(Exception){}
		}
		protected void set_modify_title_directorytree(DataRow row)
		{
			try{set_textbox("Title", HttpUtility.HtmlDecode((string)row["Title"]));}
			catch(Exception){}
			try{set_textbox("DirectoryTree", HttpUtility.HtmlDecode((string)row["Keyword"]));}
			catch(Exception){}
			// Adds the view and edit passwords and the group selection to the fields set by
			// set_main_title_directorytree.
			try{set_textbox("PWV", HttpUtility.HtmlDecode((string)row["PWView"]));}
			catch(Exception){}
			try{set_textbox("PWE", HttpUtility.HtmlDecode((string)row["PWEdit"]));}
			catch(Exception){}
			try{set_dropdownlist("GroupID", HttpUtility.HtmlDecode((string)row["Group"]));}
			catch(Exception){}
		}
		protected void set_infoid(DataRow row)
		{
			// The cast requires ID to hold a boxed int.
			set_hidden_value("infoid", ((int)row["ID"]).ToString());
		}
		protected void init_title()
		{
			if(!may_individual())
			{
				disable_panel("pv");
				disable_textbox("PWV");
				disable_panel("pe");
				disable_textbox("PWE");
			}
			if(!may_group())
			{
				disable_panel("gp");
				disable_dropdownlist("GroupID");
			}
			else
			{
				string identity=Context.User.Identity.Name;
				// The identity name holds ';'-separated fields, and the first is the username,
				// mapped through get_sameas_username before the lookup.
				string username=identity.Split(';')[0];
				string sameas_username=get_sameas_username(username);
				string glist="";
				// Doubling single quotes keeps the name inside the SQL string literal; a failed
				// lookup leaves glist "".
				try{glist=(string)get_db_object("select [Group] from VM_User Where Username='"+sameas_username.Replace("'","''")+"'", GetCnn());}
				catch(Exception){}
				// Groups split on both ',' and '*', so "A,B*C" gives A, B and C. The blank entry
				// inserted at index 0 allows choosing no group.
				string[] l=glist.Split(',','*');
				fill_dropdownlist("GroupID", l);
				DropDownList list=(DropDownList)FindControl("GroupID");
				list.Items.Insert(0, "");
			}
			// Failure to fill the directory tree list is ignored.
			try{set_info_to_list(INF_DRLS, "DirectoryTreeList");}catch(Exception){}
		}
	}
	/// <summary>
	/// Assigning a DataRow to a setter property such as infoid calls the matching base_page helper.
	/// </summary>
	public class base0 : base_page
	{
		protected string License="";
		protected DataRow row{get{return base.get_row();}}
		protected DataRow main_title_directorytree{set{base.set_main_title_directorytree(value);}}
		protected DataRow modify_title_directorytree{set{base.set_modify_title_directorytree(value);}}
		protected DataRow infoid{set{base.set_infoid(value);}}
		protected XmlDocument user_options{get{return base.get_user_options();} set{base.set_user_options(value);}}
		protected DateTime first_date{get{return list_first_date();}}
		protected string list_to_first{set{base.set_list_to_first(value);}}
		protected OleDbConnection UserCnn(string username){return GetCnn0(username);}
		protected void DirectLogin(string user)
		{
			OleDbConnection c1=UserCnn(user);
			// Both placeholders are bound to the username. With no matching row the method returns
			// without logging, cookie or redirect.
			OleDbCommand sc=new OleDbCommand("select * from VM_User Where Username=? AND Password=?",c1);
			sc.Parameters.Add("",OleDbType.VarWChar).Value=user;
			sc.Parameters.Add("",OleDbType.VarWChar).Value=user;
			DataTable dt=GetTable(sc);
			if(dt.Rows.Count==0) return;
			// The log row stores the user's ID, client address, current time and InOut false
			// before the non-persistent forms cookie is set.
			OleDbCommand cmd=new OleDbCommand("insert into VM_Logging(UserID,ClientAddress,LogTime,InOut) values (?,?,?,?)",c1);
			cmd.Parameters.Add("",OleDbType.Integer).Value=(int)dt.Rows[0]["UserID"];
			cmd.Parameters.Add("",OleDbType.BSTR).Value=Request.UserHostAddress;
			cmd.Parameters.Add("",OleDbType.Date).Value=DateTime.Now;
			cmd.Parameters.Add("",OleDbType.Boolean).Value=false;
			c1.Open();
			cmd.ExecuteNonQuery();
			c1.Close();
			System.Web.Security.FormsAuthentication.SetAuthCookie(user,false);
			UserRedirect(user);
		}
		protected void UserRedirect(string user)
		{
			string url=System.Web.Security.FormsAuthentication.GetRedirectUrl(user, false);
			// Only a return URL under ~/Administration/ is followed; every other login goes to the
			// InformationCenter default page.
			if(VirtualPathUtility.ToAppRelative(url).StartsWith("~/Administration/")) Response.Redirect(url);
			else Response.Redirect("../applications/InformationCenter/Default.aspx");
		}
	}

	public class VmObject : base0
	{
		/// <summary>
		/// For each IP-enabled adapter, the MAC without colons is spread over d_n[4..7] by summing
		/// characters 0,4,8 (then 1,5,9 and so on). For "00:00:00:00:00:01",
		/// d_n[4]=(48+48+48)*107+115=15523. A later adapter overwrites an earlier one, and any
		/// exception leaves d_n as it was.
		/// </summary>
		private void net()
		{
			try
			{
			ManagementClass cls = new ManagementClass("Win32_NetworkAdapterConfiguration"); 
			foreach (ManagementObject property in cls.GetInstances())
			{
				object obj_IPEnabled=property.Properties["IPEnabled"].Value;
				if (obj_IPEnabled!=null && ((bool)obj_IPEnabled))
				{
					string ss=((string) property.Properties["MACAddress"].Value);
					char[] mac=new char[100];
					int i=0;
					int n=0;
					for(;i<ss.Length;i++)
					{
						if(ss[i]==':') continue;
						mac[n]=ss[i]; n++;
					}
					if(mac[0]==0 && mac[1]==0 && mac[2]==0 &&
						mac[3]==0 && mac[4]==0 && mac[5]==0 &&
						mac[6]==0 && mac[7]==0 && mac[8]==0 &&
						mac[9]==0 && mac[10]==0 && mac[11]==0)
					{
						d_n[4]=d_n[5]=d_n[6]=d_n[7]=0;
					}
					else
					{
						d_n[4]=(uint)(mac[0]+mac[4]+mac[8])*107+115;
						d_n[5]=(uint)(mac[1]+mac[5]+mac[9])*18+25;
						d_n[6]=(uint)(mac[2]+mac[6]+mac[10])*138+38;
						d_n[7]=(uint)(mac[3]+mac[7]+mac[11])*115+81;
					}
				}
			}
			}
			catch(Exception){}
		}
		private void disk()
		{
			try
			{
			ManagementClass cls = new ManagementClass("Win32_LogicalDisk"); 
			foreach (ManagementObject property in cls.GetInstances())
			{
				string ss=((string) property.Properties["Name"].Value);
				if(ss=="C:")
				{
					// Only drive C: is used, and its size is reduced modulo 1,000,000. A remainder
					// of 176000 gives d_n[0]=176000/1760+1832=1932, while a remainder of 0 zeroes
					// d_n[0..3].
					ulong s=((ulong) property.Properties["Size"].Value) % 1000000;
					if(s==0) {d_n[0]=d_n[1]=d_n[2]=d_n[3]=0;}
					else
					{
						d_n[0]=(uint)(s/1760+1832);
						d_n[1]=(uint)(s/2329+8574);
						d_n[2]=(uint)(s/2671+9658);
						d_n[3]=(uint)(s/3112+2037);
					}
				}
			}
			}
			catch(Exception){}
		}
		protected void disk_net()
		{
			disk(); net();
			// If either half of d_n is all zero the code stays sixteen zeros.
			if(d_n[0]==0 && d_n[1]==0 && d_n[2]==0 && d_n[3]==0) m_code="0000000000000000";
			else if(d_n[4]==0 && d_n[5]==0 && d_n[6]==0 && d_n[7]==0) m_code="0000000000000000";
			else
			{
				// Each value chains from the previous one, and % 100 keeps it to two digits. uint
				// products wrap before the modulo, and D2 padding makes the 8×2=16 digits.
				uint m0=(d_n[0]*2753+3785) % 100;
				uint m1=(d_n[1]*9767+9871*m0) % 100;
				uint m2=(d_n[2]*8130+7657*m1) % 100;
				uint m3=(d_n[3]*5719+8227*m2) % 100;
				uint m4=(d_n[4]*1037+3839*m3) % 100;
				uint m5=(d_n[5]*7456+3858*m4) % 100;
				uint m6=(d_n[6]*9845+8082*m5) % 100;
				uint m7=(d_n[7]*7655+1743*m6) % 100;

				m_code=m0.ToString("D2")+m1.ToString("D2")+m2.ToString("D2")+m3.ToString("D2")
					+m4.ToString("D2")+m5.ToString("D2")+m6.ToString("D2")+m7.ToString("D2");
			}
		}
		/// <summary>
		/// Seconds at the first use of the class; the Loop checks measure elapsed time from here.
		/// </summary>
		protected static long t0=DateTime.Now.Ticks/10000/1000; // 1 second
		protected static int D8=28866; // 8 hour

		protected void first(string fullname, byte[]b, byte[] p, byte[] q)
		{
			// b[211]=11 is the marker every Loop variant demands.
			b[211]=11;

			int n_p_0=117; if(p[n_p_0]==n_p_0) p[n_p_0]=(byte)(n_p_0+1);
			if(p[p[n_p_0]]==0) p[p[n_p_0]]=99;

			int n_q_0=217; if(q[n_q_0]==n_q_0) q[n_q_0]=(byte)(n_q_0+1);

			// _k0 may write the q/p relation that the Loop checks test.
			_k0(fullname, p, q);
		}
		/// <summary>
		/// Passes while at most D8 seconds have elapsed since t0; after that it needs q[q[217]] to
		/// equal 7*p[p[117]] modulo 256. The constant check holds because 28866-220+154=28800.
		/// </summary>
		protected bool Loop(byte[] b, byte[] p, byte[] q)
		{
			if(b[211]!=11) return false;
			long ticks=DateTime.Now.Ticks/10000/1000;
			long d12=ticks-t0;

			if(D8-220+154!=28800) return false;

			if(d12>D8)
			{
				byte a1=p[p[117]];
				byte a2=q[q[217]];
				if(a2!=(byte)(7*a1)) return false;
			}
			return true;
		}
		/// <summary>
		/// Same as Loop, but the grace period is D8/8, which is 3608 seconds.
		/// </summary>
		protected bool Loop2(byte[] b, byte[] p, byte[] q)
		{
			if(b[211]!=11) return false;
			long ticks=DateTime.Now.Ticks/10000/1000;
			long d12=ticks-t0;

			if(D8-220+154!=28800) return false;

			if(d12>D8/8)
			{
				byte a1=p[p[117]];
				byte a2=q[q[217]];
				if(a2!=(byte)(7*a1)) return false;
			}
			return true;
		}
		/// <summary>
		/// The byte relation is required at once, with no grace period.
		/// </summary>
		protected bool Loop0(byte[] b, byte[] p, byte[] q)
		{
			if(b[211]!=11) return false;
			byte a1=p[p[117]];
			byte a2=q[q[217]];
			if(a2!=(byte)(7*a1)) return false;
			return true;
		}
		/// <summary>
		/// Returns the name stored in a key file that sits beside fullname, with its last three
		/// characters replaced by "key" ("x.dll" gives "x.key"). Any failed check or exception
		/// returns "".
		/// </summary>
		protected string _k0_company_name(string fullname)
		{
			string tbname=object_2005();
			// A non-empty object_2005() result is returned without reading the key file.
			if(tbname!="") return tbname;
			try
            { 
				int n=fullname.Length;
				if(n<3) return "";
				string key=fullname.Substring(0, n-3);
				key+="key";
                FileStream k0 = new FileStream(key,FileMode.Open,FileAccess.Read, FileShare.Read);
				byte[] key1=new byte[300];
				k0.Read(key1, 0, 300);
				k0.Close();
				byte[] kk=new byte[150];
				byte[] tmp=new byte[2];
				int i;
				for(i=0; i<150;i++)
				{
					tmp[0]=key1[i*2]; tmp[1]=key1[i*2+1];
					// 300 hex characters decode pairwise into 150 bytes; a non-hex pair throws and
					// yields "".
					kk[i]=Convert.ToByte(System.Text.Encoding.ASCII.GetString(tmp, 0, tmp.Length), 16);
				}
				FileStream a1 = new FileStream(fullname,FileMode.Open,FileAccess.Read);
				long n0=a1.Length;
				byte[] bf=new byte[n0];
				a1.Read(bf, 0, (int)n0);
				a1.Close();
				ulong m=0;
				long h;
				for(h=0; h<n0; h++) m+=bf[h];

				long m1=(long)m;
				int j;
				for(j=0; j<70; j++)
				{
					byte k23=kk[j*2]; byte k24=kk[j*2+1];
					// Swaps the bytes in each of the first 70 pairs (bytes 0..139).
					kk[j*2]=k24; kk[j*2+1]=k23;
				}
				int j1, j2;
				for(j1=0; j1<20; j1++)
				{
					for(j2=0; j2<7; j2++)
					{
						// Byte k (k=7*j1+j2, 0..139) is XORed with k+kk[140+j2]; byte 8 uses
						// kk[141].
						kk[7*j1+j2]=(byte)(kk[7*j1+j2] ^ (7*j1+j2+kk[140+j2])); 
					}
				}
				ulong sum=0;
				int i1;
				for(i1=0; i1<148;i1++) sum+=kk[i1];
				// The sum of bytes 0..147 must match kk[148] (low byte) and kk[149] (the byte cast
				// of sum/256).
				byte z2=(byte)(sum % 256);
				byte z3=(byte)(sum / 256);
				if(z2!=kk[148]) return "";
				if(z3!=kk[149]) return "";
				char[] cc=new char[100];
				int in0; 
				for(in0=0; in0<100; in0++)
				{
					cc[in0]=(char)kk[30+in0];
					if(cc[in0]==0) break;
				}
				string c=new string(cc,0,in0);
				for(in0=0; in0<100; in0++)
				{
					cc[in0]=(char)kk[58+in0];
					if(cc[in0]==0) break;
				}
				string c2=new string(cc,0,in0);

				// Bytes 50..53 and 54..57 are read as Int32 in machine byte order and compared
				// with the file's length and byte sum.
				long l=BitConverter.ToInt32(kk, 50);
				long l1=BitConverter.ToInt32(kk, 54);

				disk_net();
				// disk_net recomputes m_code here, and the comparison ignores case.
				if(m_code.ToUpper().CompareTo(c.ToUpper())!= 0) return "";
				if(n0!=l) return "";
				if(m1!=l1) return "";

				return c2;
            }
            catch(Exception) 
            { 
                return "";
            }
		}
		/// <summary>
		/// On a valid key, stores the name in _company and writes q[q[217]]=7*p[p[117]], the
		/// relation the Loop checks test. object_2005(p, q) runs even when the key fails.
		/// </summary>
		protected void _k0(string fullname, byte[] p, byte[] q)
		{
			try
			{
				string cs=_k0_company_name(fullname);
				if(cs=="") return;
				_company=cs;
				if(q!=null) q[q[217]]=(byte)(7*p[p[117]]);
            }
            catch(Exception)
            { 
            }
			object_2005(p, q);
		}

		protected double applet(byte[] b, byte[] p, byte[] q)
		{
			byte a1=p[p[117]];
			byte a2=q[q[217]];
			// Returns 0 when the byte relation does not hold.
			if(a2!=(byte)(7*a1)) return 0;

			System.DateTime t = new System.DateTime(1970, 1, 1);
			// Elapsed time since 1970 in units of 22 hours feeds the formula.
			long ticks=(System.DateTime.Now.Ticks-t.Ticks)/10/1000/1000/3600/22;
			double d = 0.135 * Math.Sqrt((double)ticks) + 2.92 * Math.Log((double)ticks) + 22.98 * Math.Sin(0.9127 * ticks);
			return d;
		}
		/// <summary>
		/// d_n[0..3] come from disk() and d_n[4..7] from net(); only disk_net reads them.
		/// </summary>
		private uint[] d_n=new uint[8];
		/// <summary>
		/// Stays sixteen zeros until disk_net finds nonzero disk and network values.
		/// </summary>
		protected string m_code="0000000000000000";
	}
}
