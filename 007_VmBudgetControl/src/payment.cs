/*
 * Handles payment entries on add, modify and view pages built on payment_common1. CreateInfo turns
 * the date dropdowns and text boxes into an XML string under short keys, and SetPage copies those
 * keys back into the boxes. OnAdd stores the XML under BGC_PAYM only when MessageNum allows it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;

namespace VmBudgetControl
{
	#region payment_common1
	public class payment_common1 : common0
	{
		override protected string CreateInfo ()
		{
			XmlDocument doc = new XmlDocument();
			string m_strPaymentInfo = "<root></root>";
			doc.Load(new System.IO.StringReader(m_strPaymentInfo));

			// D_T is stored as a culture-formatted long date string, the form the detail pages
			// parse back with DateTime.Parse.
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

		/// <summary>
		/// D_T is left out because each page shows the date its own way: as text on the main page,
		/// as dropdowns when modifying.
		/// </summary>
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
			// 100 is the limit passed to within_limit when Lp0 fails; on refusal the hidden max
			// text is shown in the Msg label and nothing is saved.
			if (!MessageNum(100))
				show_hidden_value_on_lable("max","Msg");
			else
				on_add_with_pid (BGC_PAYM,CreateInfo());
		}	

    }
	#endregion

	#region payment_main
	public class payment_main : payment_common1
	{
		override protected void init_page ()
		{
			DataRow dr = row;
			// A null row, or a PW query value that fails match_pw against PWView, leaves every
			// field empty.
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

	#region payment_add

	public class payment_add : payment_common1
	{
		override protected void init_page ()
		{
			init_title();

			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_current_date("DA3","DA2","DA1");

			// The add page only adds: Modify is always disabled, and Add is disabled too for users
			// that may_post refuses.
			disable_button("Modify");
			if (!may_post())
				disable_button("Add");

			set_info_to_list (BGC_PJLS,"ProjectCategoryList");
			set_info_to_list (BGC_PYLS,"CategoryList");

			set_textbox ("Amount","0.00");		// default
		}
    }
	#endregion

	#region payment_modify
	public class payment_modify : payment_common1
	{
		override protected void init_page ()
		{
			init_title();

			// Unlike the add page there is no set_current_date call; the dropdowns are filled from
			// the stored D_T below.
			set_date_dropdownlist("DA3","DA2","DA1",15);

			set_info_to_list (BGC_PJLS,"ProjectCategoryList");
			set_info_to_list (BGC_PYLS,"CategoryList");

			// it's needed when add new information or modify
			DataRow dr = row;
			if (dr != null)
			{
				// password control
				if (!match_pw(Request.QueryString["PW"],dr["PWEdit"]))
					return;

				modify_title_directorytree = dr;
				XmlDocument doc = get_xml_information(dr);
				set_date("DA3","DA2","DA1",GetItem(doc,"D_T"));
				SetPage (doc);
			
				// infoid is assigned last, only after the PWEdit check passes and the fields are
				// filled.
				infoid = dr;
			}
		}
    }
	#endregion

}
