/*
 * Handles one expense entry kept as a small XML document. CreateInfo gathers the form into XML,
 * and SetPage puts those fields back into the text boxes. OnAdd saves a new entry under FMF_EXPS,
 * and only when MessageNum allows it. expense_main and expense_modify load an entry only after
 * match_pw accepts the PW query value. expense_add prepares an empty form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.IO;

namespace VmFamilyFinance
{
	public class expense_common1 : common0
	{
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();
			string s="<root></root>";
			doc.Load(new StringReader(s));
			// The date is stored as ToLongDateString text, which follows the culture and drops the
			// time; the detail and statistics pages parse it back with DateTime.Parse.
			AddItem(doc,"D_T",get_date("DA3","DA2","DA1").ToLongDateString());
			AddItem(doc,"C_A",get_textbox("Category"));
			AddItem(doc,"S_C",get_textbox("SubCategory"));
			// The amount is saved as the raw text box string. Readers fall back to 0 when it won't
			// parse.
			AddItem(doc,"E_X",get_textbox("Expense"));
			AddItem(doc,"I_V",get_textbox("InvoiceLink"));
			AddItem(doc,"O_I",get_textbox("OtherInfo"));
			
			StringWriter sw=new StringWriter();//temp string container
			doc.Save(sw);
			return sw.ToString();
		}
		protected void SetPage(XmlDocument doc)
		{
			set_textbox("Category",GetItem(doc,"C_A"));
			set_textbox("SubCategory",GetItem(doc,"S_C"));
			set_textbox("Expense",GetItem(doc,"E_X"));
			set_textbox("InvoiceLink",GetItem(doc,"I_V"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));
		}
		protected void OnAdd(object s,EventArgs e)
		{
			// When MessageNum(100) fails, the hidden "max" value goes to the Msg label and nothing
			// is saved.
			if(!MessageNum(100)) set_label("Msg",get_hidden_value("max"));
			else on_add_with_pid(FMF_EXPS,CreateInfo());
		}
	}
	public class expense_main : expense_common1
	{
		protected override void init_page(){
			DataRow dr=row;

			if(dr!=null){
				// A PWView mismatch returns before any field is filled.
				if(!match_pw(Request.QueryString["PW"],dr["PWView"])) return;
				main_title_directorytree=dr;
				XmlDocument doc=get_xml_information(dr);
				set_textbox("DT",GetItem(doc,"D_T"));
				SetPage(doc);
			}
		}
	}	
	public class expense_add : expense_common1
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_current_date("DA3","DA2","DA1");
			disable_button("Modify");
            if(!may_post()) disable_button("Add");

			set_info_to_list(FMF_EXLS,"CategoryList");
			set_info_to_list(FMF_ESLS,"SubCategoryList");

			// The amount is prefilled as "0.00", which parses as 0 if left unchanged.
			set_textbox("Expense","0.00");
		}
	}
	public class expense_modify : expense_common1
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_info_to_list(FMF_EXLS,"CategoryList");
			set_info_to_list(FMF_ESLS,"SubCategoryList");

			DataRow dr=row;
			if(dr!=null){
				if(!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;
				modify_title_directorytree=dr;
				XmlDocument doc=get_xml_information(dr);
				set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
				SetPage(doc);
				// infoid is set only after the PWEdit check has passed and the form has been
				// filled.
				infoid=dr;
			}
		}
	}
}
