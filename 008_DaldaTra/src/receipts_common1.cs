/*
 * Shared logic for receipt pages. CreateInfo writes the date, category, amount, tax fields,
 * invoice link and other info into an XML root, and SetPage restores all of them except D_T. OnAdd
 * saves under BSF_RECV, or under BSF_Sales_Adjustment when the hidden adj field is set. On10
 * derives the tax.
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
	/// Summary description for receipts_common.
	/// </summary>
	public class receipts_common1 : common0 {

		/// <summary>
		/// Unlike payments, no P_U or C_P is written, so detail_all reads these rows with Private
		/// 0.
		/// </summary>
		protected override string CreateInfo() {
			XmlDocument doc=new XmlDocument();
			string xmlstr="<root></root>";
			doc.Load(new StringReader(xmlstr));

			AddItem(doc, "D_T", get_date("DA3", "DA2", "DA1").ToLongDateString());
			AddItem(doc, "R_C", get_textbox("ReceiptCategory"));
			AddItem(doc, "R_A", get_textbox("ReceiptAmount"));
			AddItem(doc, "G_C", get_textbox("TaxCategory"));
			AddItem(doc, "G_A", get_textbox("TaxAmount"));
			AddItem(doc, "I_V", get_textbox("InvoiceLink"));
			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			StringWriter sw=new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		protected void SetPage(XmlDocument doc) {
			set_textbox("ReceiptCategory", GetItem(doc, "R_C"));
			set_textbox("ReceiptAmount", GetItem(doc, "R_A"));
			set_textbox("TaxCategory", GetItem(doc, "G_C"));
			set_textbox("TaxAmount", GetItem(doc, "G_A"));
			set_textbox("InvoiceLink", GetItem(doc, "I_V"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
		}
		protected void OnAdd(Object s, EventArgs e) {
			// Receipts are gated on MessageNum(50); on failure the hidden max value is shown and
			// nothing is saved.
			if(!MessageNum(50)) {
				show_hidden_value_on_lable("max", "Msg");
				return;
			}

			string HasAdj="";
			try {
				HasAdj=get_hidden_value("adj");
			}
			catch(Exception){}
			// An empty or unreadable adj means a normal receipt, and any other value means a sales
			// adjustment.
			if(HasAdj=="")
				on_add_with_pid(BSF_RECV, CreateInfo());
			else
				on_add_with_pid(BSF_Sales_Adjustment, CreateInfo());
		}

		protected void On10(Object sender, EventArgs e) {
			double amount=Double.Parse(get_textbox("ReceiptAmount"));
			// One eleventh of the receipt amount, so 220.00 gives 20.00. An amount that is not a
			// number throws.
			double tax=amount/11;
			set_textbox("TaxAmount", tax.ToString("F2"));
		}

	}
}
