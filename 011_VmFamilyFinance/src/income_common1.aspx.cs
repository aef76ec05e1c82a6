/*
 * Handles one income entry kept as an XML document. CreateInfo builds the XML from the form, and
 * SetPage fills the form from it. OnAdd stores a new entry under FMF_INCM, but only when
 * MessageNum permits. income_main and income_modify show an entry only after match_pw accepts the
 * PW query value. income_add sets up a new empty entry form.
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
	public class income_common1 : common0
	{
		protected override string CreateInfo()
		{
			XmlDocument doc=new XmlDocument();

			string s="<root></root>";

			doc.Load(new StringReader(s));

			// ToLongDateString keeps only the date, in culture-dependent text, which later pages
			// read back with DateTime.Parse.
			AddItem(doc,"D_T",get_date("DA3","DA2","DA1").ToLongDateString());
            AddItem(doc,"C_A",get_textbox("Category"));
			AddItem(doc,"S_C",get_textbox("SubCategory"));
			// The income is stored as unvalidated text; the statistics pages treat an unparsable
			// value as 0.
			AddItem(doc,"I_N",get_textbox("Income"));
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
			set_textbox("Income",GetItem(doc,"I_N"));
			set_textbox("InvoiceLink",GetItem(doc,"I_V"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));
		}
		protected void OnAdd(object s,EventArgs e)
		{
			// If the check fails, the hidden "max" text is shown in Msg instead of saving.
			if(!MessageNum(100)) set_label("Msg",get_hidden_value("max"));
			else on_add_with_pid(FMF_INCM,CreateInfo());
		}
	}
	public class income_main : income_common1
	{
		protected override void init_page(){
			DataRow dr=row;

			if(dr!=null){
				// The viewer must match PWView; if not, the page stays empty.
				if(!match_pw(Request.QueryString["PW"],dr["PWView"])) return;
				main_title_directorytree=dr;
				XmlDocument doc=get_xml_information(dr);
				set_textbox("DT",GetItem(doc,"D_T"));
				SetPage(doc);
			}
		}
	}	
	public class income_add : income_common1
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			// The date drop-downs are filled before the current date is selected in them.
			set_current_date("DA3","DA2","DA1");
			disable_button("Modify");
            if(!may_post()) disable_button("Add");

			set_info_to_list(FMF_INLS,"CategoryList");
			set_info_to_list(FMF_ISLS,"SubCategoryList");

			set_textbox("Income","0.00");
		}
	}
	public class income_modify : income_common1
	{
		protected override void init_page()
		{
			init_title();
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_info_to_list(FMF_INLS,"CategoryList");
			set_info_to_list(FMF_ISLS,"SubCategoryList");

			DataRow dr=row;
			if(dr!=null){
				// Editing needs PWEdit, which can differ from PWView.
				if(!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;
				modify_title_directorytree=dr;
				XmlDocument doc=get_xml_information(dr);
				set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
				SetPage(doc);
				// infoid is assigned last, so a failed password check leaves it unset.
				infoid=dr;
			}
		}
	}
}
