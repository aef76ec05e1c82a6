/*
 * Handles receipt entries the same way payments are handled, with BGC_RECV as the stored PID and
 * BGC_RCLS feeding the category list. receipt_common1 converts between the form and the XML info
 * string. The add, modify and view pages differ only in how they fill the form and which password
 * column they check.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;

namespace VmBudgetControl
{
	#region receipt_common1
	public class receipt_common1 : common0
	{
		override protected string CreateInfo ()
		{
			XmlDocument doc = new XmlDocument();
			string m_strReceiptInfo = "<root></root>";
			doc.Load(new System.IO.StringReader(m_strReceiptInfo));

			// This long date text must stay parseable by DateTime.Parse, or the detail pages throw
			// when they reach this entry.
			AddItem(doc,"D_T",get_date("DA3","DA2","DA1").ToLongDateString());
			AddItem(doc,"P_J",get_textbox("ProjectCategory"));
			AddItem(doc,"C_A",get_textbox("Category"));
			AddItem(doc,"A_M",get_textbox("Amount"));
			AddItem(doc,"I_V",get_textbox("InvoiceLink"));
			AddItem(doc,"O_I",get_textbox("OtherInfo"));

			System.IO.StringWriter sw = new System.IO.StringWriter();
			doc.Save(sw);			
			return sw.ToString();
		}

		protected void SetPage (XmlDocument doc)
		{
			set_textbox("ProjectCategory",GetItem(doc,"P_J"));
			set_textbox("Category",GetItem(doc,"C_A"));
			set_textbox("Amount",GetItem(doc,"A_M"));
			set_textbox("InvoiceLink",GetItem(doc,"I_V"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));
		}

		protected void OnAdd (Object s, EventArgs e)
		{
			// If MessageNum refuses, the receipt is not stored and the hidden max value appears in
			// Msg instead.
			if (!MessageNum(100))
				show_hidden_value_on_lable("max","Msg");
			else
				on_add_with_pid (BGC_RECV,CreateInfo());
		}	

    }
	#endregion

	#region receipt_main
	public class receipt_main : receipt_common1
	{
		override protected void init_page ()
		{
			DataRow dr = row;
			// If match_pw fails for the PW query value against PWView, init_page returns and the
			// form stays blank.
			if (dr != null)
			{
				// password control
				if (!match_pw(Request.QueryString["PW"],dr["PWView"]))
					return;

				main_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_textbox("DT",GetItem(doc,"D_T"));
				SetPage(doc);
			}
		}
    }
	#endregion

	#region receipt_add

	public class receipt_add : receipt_common1
	{
		override protected void init_page ()
		{
			init_title();

			set_date_dropdownlist("DA3","DA2","DA1",15);
			// New receipts default to today's date in the three dropdowns.
			set_current_date("DA3","DA2","DA1");

			disable_button("Modify");
			if (!may_post())
                disable_button("Add");

			set_info_to_list (BGC_PJLS,"ProjectCategoryList");
			// Categories come from BGC_RCLS, while the project list comes from BGC_PJLS, the same
			// list the payment pages use.
			set_info_to_list (BGC_RCLS,"CategoryList");

			set_textbox ("Amount","0.00");		// default
		}
    }
	#endregion

	#region receipt_modify
	public class receipt_modify : receipt_common1
	{
		override protected void init_page ()
		{
			init_title();

			set_date_dropdownlist("DA3","DA2","DA1",15);

			set_info_to_list (BGC_PJLS,"ProjectCategoryList");
			set_info_to_list (BGC_RCLS,"CategoryList");

            // it's needed when add new information or modify
			DataRow dr = row;
			// Only a row that passes the PWEdit check is loaded into the form and stored in
			// infoid.
			if (dr != null)
			{
				// password control
				if (!match_pw(Request.QueryString["PW"],dr["PWEdit"]))
					return;

				modify_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
				SetPage (doc);
	
				infoid = dr;
			}
		}
    }
	#endregion
}
