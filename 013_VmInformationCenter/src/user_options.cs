/*
 * Pages that edit per-user options held in the user_options XML document. user_common1 runs
 * init_page and step_copy on first request and step_inc on postbacks. user_options edits page
 * size, column count and three flags. user_link renders the configured number of columns of links
 * from items C_0, C_1 and so on. user_link_edit edits one column chosen by COL, and user_note
 * edits a note chosen by No. Text is stored HTML-encoded and decoded before display or editing.
 */
using System;  
using System.Xml;
using System.Web.UI.WebControls;

namespace VmInformationCenter
{
	public class user_common1 : common0
   	{
		protected virtual void init_page()
		{
		}
		void Page_Load()
		{
			if (!IsPostBack)
			{
				init_page();
				step_copy();
			}
			else
				step_inc();
		}

   	}
   	
   	public class user_options : user_common1
   	{
			protected override void init_page()
			{
				XmlDocument user_opt=this.user_options;
				
				if (user_opt!=null)
				{
					set_textbox("GridPageSize",GetItem(user_opt,"P_S"));
					set_textbox("Columns",GetItem(user_opt,"C_L"));
					set_checkbox("Visit",GetItem(user_opt,"V_S"));
					set_checkbox("Author",GetItem(user_opt,"A_U"));
					set_checkbox("Date",GetItem(user_opt,"D_E"));
				}
			}
			public void OnSubmit(object s, EventArgs e) 
			{
				XmlDocument user_opt=this.user_options;
				if (user_opt!=null)
				{
					ModifyAddItem(user_opt,"P_S",get_textbox("GridPageSize"));
					ModifyAddItem(user_opt,"C_L",get_textbox("Columns"));
					// Checkbox states are stored as "1" or "0".
					ModifyAddItem(user_opt,"V_S",get_checkbox("Visit")?"1":"0");
					ModifyAddItem(user_opt,"A_U",get_checkbox("Author")?"1":"0");
					ModifyAddItem(user_opt,"D_E",get_checkbox("Date")?"1":"0");
					// The modified document is assigned back through the user_options property,
					// and then the "mod" hidden text is shown in Msg.
					this.user_options=user_opt;
					show_hidden_value_on_lable("mod","Msg");
				}

			}
   	}

   	
   	public class user_link : user_common1
   	{
			protected override void init_page()
			{
				XmlDocument user_opt=this.user_options;				
				
				if (user_opt!=null)
				{
					// Falls back to one column when C_L is missing or not a number.
					int columns=1;
					try {
					columns=int.Parse(GetItem(user_opt,"C_L"));
					}catch (Exception ){}
					Table tb=(Table) this.FindControl("tb");
					TableRow row=new TableRow();					
					
					for (int i=0; i<columns;i++)
					{
						TableCell cell=new TableCell();
						cell.VerticalAlign=VerticalAlign.Top;
						// Each column starts with an Edit link carrying its index, which
						// user_link_edit reads as COL.
						cell.Text="<a href='link_edit.aspx?COL=" + i + "'  target=_self><font color='#808080'>Edit</font></a><br>";
						
						string srcItem=System.Web.HttpUtility.HtmlDecode(GetItem(user_opt,"C_" + i));

						if (srcItem!="")
						{
							// Normalizes line breaks so "\r\n" counts as one: "a;x\r\nb;y" becomes
							// "a;x\r\rb;y" and then "a;x\rb;y".
							srcItem=srcItem.Replace("\n","\r");
							srcItem=srcItem.Replace("\r\r","\r");

							foreach(string linkItem in srcItem.Split(new Char[] {'\r'}))
							{

								// Each line is "title;link" with surrounding whitespace trimmed;
								// when a part is missing, the exception is caught and the part
								// stays "".
								string title="";
								try {
								title=(linkItem.Split(new Char[] {';'}))[0].TrimStart(null);
								title=title.TrimEnd(null);
								}catch (Exception ){}
								string link="";
								try {
								link=(linkItem.Split(new Char[] {';'}))[1].TrimStart(null);
								link=link.TrimEnd(null);
								}catch (Exception ){}
								
								// A line without a link renders as plain encoded text; both title
								// and link are HTML-encoded before output.
								if (link != "")
									cell.Text+="<a href=" + System.Web.HttpUtility.HtmlEncode(link) + ">" + System.Web.HttpUtility.HtmlEncode(title) + "</a><br>" ;
								else
									cell.Text+=System.Web.HttpUtility.HtmlEncode(title) + "<br>" ;
							}

						}
						

						row.Cells.Add(cell);
					}
					
					tb.Rows.Add(row);
				}
			}
   	}


   	public class user_link_edit : user_common1
   	{
			protected override void init_page()
			{
				string COL=Request.QueryString["COL"];


				// Loads the text stored under "C_" plus the COL query value, decoded for editing.
				set_textbox("ed",System.Web.HttpUtility.HtmlDecode(get_user_options_item("C_" + COL)));
			}
			public void OnSubmit(object s, EventArgs e)
			{	
				string COL=Request.QueryString["COL"];

				// The text is stored encoded, so user_link decodes it before splitting into lines.
				set_user_options_item("C_" + COL,System.Web.HttpUtility.HtmlEncode(get_textbox("ed")));

				show_hidden_value_on_lable("suc","Msg");
			}
   	}

   	public class user_note : user_common1
   	{
			protected override void init_page()
			{
				string No=Request.QueryString["No"];
				// Notes are kept under "N_" plus the No query value, using the same encode-on-save
				// and decode-on-load rule as the link columns.
				set_textbox("ed",System.Web.HttpUtility.HtmlDecode(get_user_options_item("N_" + No)));
			}
			public void OnSubmit(object s, EventArgs e)
			{	
				string No=Request.QueryString["No"];
				set_user_options_item("N_" + No,System.Web.HttpUtility.HtmlEncode(get_textbox("ed")));
				show_hidden_value_on_lable("suc","Msg");
			}
   	}
}
