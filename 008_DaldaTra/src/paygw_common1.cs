/*
 * Shared logic for records saved under BSF_PAYGW. CreateInfo writes the form into an XML root of
 * short-tag items. SetPage copies the same tags, except D_T, back into the text boxes, since each
 * page places the date itself. OnAdd saves a new record, and On9 fills Super from the amount.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for paygw_common1.
	/// </summary>
	public class paygw_common1 : common0 {

		protected override string CreateInfo() {
			XmlDocument doc=new XmlDocument();
			string xmlstr="<root></root>";
			doc.Load(new StringReader(xmlstr));

			// The date is stored as long-date text, which depends on the server culture. The
			// modify page reads it back through set_date.
			AddItem(doc, "D_T", get_date("DA3", "DA2", "DA1").ToLongDateString());
			AddItem(doc, "P_E", get_textbox("Payee"));
			AddItem(doc, "P_T", get_textbox("PaymentType"));
			AddItem(doc, "P_A", get_textbox("PaymentAmount"));
			AddItem(doc, "W_2", get_textbox("TaxAmountW2"));
			AddItem(doc, "W_4", get_textbox("TaxAmountW4"));
			AddItem(doc, "W_3", get_textbox("TaxAmountW3"));
			AddItem(doc, "S_A", get_textbox("Super"));
			AddItem(doc, "I_V", get_textbox("InvoiceLink"));
			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			StringWriter sw=new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		protected void SetPage(XmlDocument doc) {
			set_textbox("Payee", GetItem(doc, "P_E"));
			set_textbox("PaymentType", GetItem(doc, "P_T"));
			set_textbox("PaymentAmount", GetItem(doc, "P_A"));
			set_textbox("TaxAmountW2", GetItem(doc, "W_2"));
			set_textbox("TaxAmountW4", GetItem(doc, "W_4"));
			set_textbox("TaxAmountW3", GetItem(doc, "W_3"));
			set_textbox("Super", GetItem(doc, "S_A"));
			set_textbox("InvoiceLink", GetItem(doc, "I_V"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
		}
		protected void OnAdd(Object s, EventArgs e) {
			// When MessageNum(100) fails, the hidden max value is shown in Msg and nothing is
			// saved.
			if(!MessageNum(100)) {
				show_hidden_value_on_lable("max", "Msg");
				return;
			}
			on_add_with_pid(BSF_PAYGW, CreateInfo());
		}

		protected void On9(Object sender, EventArgs e) {
			double amount=Double.Parse(get_textbox("PaymentAmount"));
			// Super is 9% of PaymentAmount, so 1000.00 gives 90.00. An amount that is not a number
			// throws.
			double super=amount*0.09;
			set_textbox("Super", super.ToString("F2"));
		}
    }
}
