/*
 * Shared by the driving-test pages. CreateInfo packs the form fields into a small XML document,
 * SetPage unpacks one back into the text boxes, and OnAdd stores a new record under DRP_DATA.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using IXRANEX;
using System.IO;

namespace VmParametersLibrary
{
	/// <summary>
	/// driving_test_common1
	/// </summary>
	public class driving_test_common1 : VmParametersLibrary.common0
	{
		protected override string CreateInfo()
		{
			XmlDocument doc = new System.Xml.XmlDocument();
			string s = "<root></root>";		//root XML element
			doc.Load(new System.IO.StringReader(s));

			AddItem(doc,"C_E",get_textbox("Chicane"));
			AddItem(doc,"S_T",get_textbox("Straight"));
			AddItem(doc,"T_T",get_textbox("TotalTime"));
			AddItem(doc,"T_K",get_textbox("Truck"));
			AddItem(doc,"S_D",get_textbox("Seed"));
			AddItem(doc,"O_I",get_textbox("OtherInfo"));

			RadioButtonList D_E = (RadioButtonList)FindControl("Drive");
			// Any choice but Left, including no selection, is stored as Right.
			if(D_E.SelectedValue == "Left")AddItem(doc,"D_E","Left");
			else AddItem(doc,"D_E","Right");

			StringWriter writer = new System.IO.StringWriter();
			doc.Save(writer);
			return writer.ToString();
		}
		/// <summary>
		/// Drive is left for the caller to set.
		/// </summary>
		protected void SetPage(XmlDocument doc)
		{
			set_textbox("Chicane",GetItem(doc,"C_E"));
			set_textbox("Straight",GetItem(doc,"S_T"));
			set_textbox("TotalTime",GetItem(doc,"T_T"));
			set_textbox("Truck",GetItem(doc,"T_K"));
			set_textbox("Seed",GetItem(doc,"S_D"));
			set_textbox("OtherInfo",GetItem(doc,"O_I"));
		}
		protected void OnAdd(Object s, EventArgs e)
		{
			// When the count limit is reached, the hidden max text is shown in Msg and nothing is
			// added.
			if (!MessageNum(30))
				show_hidden_value_on_lable("max","Msg");
			else
				on_add_with_pid(DRP_DATA,CreateInfo());
		}
	}
}
