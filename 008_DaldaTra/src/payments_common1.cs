/*
 * Shared logic for payment pages. CreateInfo writes the form into an XML root of short-tag items,
 * and SetPage copies those tags, except D_T, back into the controls. OnAdd saves a new record
 * under the normal or adjustment PID, chosen by the hidden adj field. On10 derives the tax from
 * the amount.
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
	/// Summary description for payments_common1.
	/// </summary>
	public class payments_common1 : common0 {

		protected override string CreateInfo() {
			XmlDocument doc=new XmlDocument();
			string xmlstr="<root></root>";
			doc.Load(new StringReader(xmlstr));

			AddItem(doc, "D_T", get_date("DA3", "DA2", "DA1").ToLongDateString());
			AddItem(doc, "P_C", get_textbox("PaymentCategory"));
			AddItem(doc, "P_M", get_textbox("PaymentMethod"));
			AddItem(doc, "P_A", get_textbox("PaymentAmount"));
			AddItem(doc, "G_C", get_textbox("TaxCategory"));
			// The Capital box is stored as 1 or 0, and capital_purchase_lookup searches for
			// <C_P>1</C_P>.
			AddItem(doc, "C_P", get_checkbox("Capital")?"1":"0");
			AddItem(doc, "G_A", get_textbox("TaxAmount"));
			AddItem(doc, "P_U", get_textbox("Private"));
			AddItem(doc, "I_V", get_textbox("InvoiceLink"));
			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			StringWriter sw=new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		protected void SetPage(XmlDocument doc) {
			set_textbox("PaymentCategory", GetItem(doc, "P_C"));
			set_textbox("PaymentMethod", GetItem(doc, "P_M"));
			set_textbox("PaymentAmount", GetItem(doc, "P_A"));
			set_textbox("TaxCategory", GetItem(doc, "G_C"));
			if(GetItem(doc, "C_P")=="1") set_checkbox("Capital", "1");
			else set_checkbox("Capital", "0");
			set_textbox("TaxAmount", GetItem(doc, "G_A"));
			set_textbox("Private", GetItem(doc, "P_U"));
			// An empty P_U is shown as 0, so Private always holds a number.
			if(GetItem(doc, "P_U")=="")
				set_textbox("Private", "0");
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

			string HasAdj="";
			try {
				HasAdj=get_hidden_value("adj");
			}
			catch(Exception){}
			// HasAdj stays empty when adj is absent or cannot be read. Any non-empty value, such
			// as the 1 set by the add page for Adj=1, saves under BSF_Purchases_Adjustment.
			if(HasAdj=="")
				on_add_with_pid(BSF_PAYM, CreateInfo());
			else
				on_add_with_pid(BSF_Purchases_Adjustment, CreateInfo());
		}
		protected void On10(Object sender, EventArgs e) {
			double amount=Double.Parse(get_textbox("PaymentAmount"));
			// Tax is one eleventh of the amount, so 110.00 gives 10.00. An amount that is not a
			// number throws.
			double tax=amount/11;
			set_textbox("TaxAmount", tax.ToString("F2"));
		}
    }
}
