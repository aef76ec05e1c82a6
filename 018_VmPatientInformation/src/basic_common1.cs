/*
 * Holds the form logic shared by the add, view, modify and limited pages. CreateInfo turns the
 * form into a small XML document with one element per field, and SetPage writes the same fields
 * back into text boxes. OnAdd checks the record limit and then looks for a duplicate patient code
 * before storing that XML through on_add_with_pid. The short element names are the keys the other
 * pages read with GetItem, so a name changed here must change everywhere it is read.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for basic_common1.
	/// </summary>
	public class basic_common1 : common0
	{
		/// <summary>
		/// Copies the chosen group into the Group text box, so the user can either pick an existing
		/// group or type a new one.
		/// </summary>
		protected void OnGroupListChange(Object sender, EventArgs e)
		{
			set_list_to_textbox("GroupList", "Group");
		}
		
		protected override string CreateInfo()
		{
			RadioButton rb = (RadioButton) FindControl("sex1");
			RadioButton rb2 = (RadioButton) FindControl("sex2");
			// The stored sex starts as sex1's label and becomes sex2's label only when sex2 is
			// checked. If neither button is checked, sex1's text is saved.
			string s = rb.Text;
			if (rb2.Checked)
				s = rb2.Text;

			XmlDocument doc = new XmlDocument();
			string xml = "<root></root>";
			doc.Load(new StringReader(xml));
			AddItem(doc, "P_I_C", get_textbox("PatientID"));
			// Dates are saved as long date strings, and the overview pages later parse them back
			// with DateTime.Parse.
			AddItem(doc, "D_T", get_date("DA3", "DA2", "DA1").ToLongDateString());
			AddItem(doc, "M_D", get_textbox("MedicareID"));
			AddItem(doc, "S_N", get_textbox("Surname"));
			AddItem(doc, "G_N", get_textbox("Givennames"));
			AddItem(doc, "S_X", s);
			AddItem(doc, "D_B", get_date("DB3", "DB2", "DB1").ToLongDateString());
			AddItem(doc, "A_D", get_textbox("Address"));
			
			AddItem(doc, "W_P", get_textbox("Workphone"));
			AddItem(doc, "H_P", get_textbox("Homephone"));
			AddItem(doc, "M_P", get_textbox("Mobilephone"));
			AddItem(doc, "F_X", get_textbox("Faxnumber"));
			AddItem(doc, "E_M", get_textbox("Email"));
			AddItem(doc, "G_P", get_textbox("Group"));

			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			StringWriter sw = new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		
		/// <summary>
		/// Only the text-box fields are restored here. Each caller sets the dates and sex itself:
		/// view pages show them as text, and the modify page uses drop-downs and radio buttons.
		/// </summary>
		protected void SetPage(XmlDocument doc)
		{
			set_textbox("PatientID", GetItem(doc, "P_I_C"));
			set_textbox("MedicareID", GetItem(doc, "M_D"));
			set_textbox("Surname", GetItem(doc, "S_N"));
			set_textbox("Givennames", GetItem(doc, "G_N"));

			set_textbox("Address", GetItem(doc, "A_D"));
			
			set_textbox("Workphone", GetItem(doc, "W_P"));
			set_textbox("Homephone", GetItem(doc, "H_P"));
			set_textbox("Mobilephone", GetItem(doc, "M_P"));
			set_textbox("Faxnumber", GetItem(doc, "F_X"));
			set_textbox("Email", GetItem(doc, "E_M"));
			set_textbox("Group", GetItem(doc, "G_P"));
			
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
		}
		
		protected void OnAdd(Object s, System.EventArgs e)
		{
			// The limit check runs before the duplicate check. Each failure shows a hidden message
			// in the Msg label and stops without saving.
			if (MessageNum(100)==false)
			{
				show_hidden_value_on_lable("max", "Msg");
				return;
			}

			if (id_existed("P_I_C", get_textbox("PatientID"))==true)
			{
				show_hidden_value_on_lable("eid", "Msg");
				return;
			}
			
			on_add_with_pid(PIC_DATA, CreateInfo());
			return;
		}

	}
}
