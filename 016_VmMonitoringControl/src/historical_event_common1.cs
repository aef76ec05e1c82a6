/*
 * Converts a historical event item's settings between the form and XML. CreateInfo packs the
 * DBTable, TFormat and IOParam textboxes into a root element under the keys D_B, T_F and I_O.
 * SetPage writes the same keys back into the same textboxes. OnAdd stores a new item under
 * MAC_HEVT.
 */
using System;
using System.Xml;
using System.Data.OleDb;
using System.IO;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{
public class historical_event_common1 : common0
{
	protected override string CreateInfo()
	{
		XmlDocument doc = new XmlDocument();
		string xml_str = "<root></root>";
		// The document starts as an empty root element, and AddItem adds each setting under it.
		doc.Load(new StringReader(xml_str));
		AddItem(doc, "D_B", get_textbox("DBTable"));
		AddItem(doc, "T_F", get_textbox("TFormat"));
		AddItem(doc, "I_O", get_textbox("IOParam"));
		StringWriter sw = new StringWriter();
		doc.Save(sw);
		return sw.ToString();
	}
	protected void SetPage(XmlDocument doc)
	{
		set_textbox("DBTable", GetItem(doc, "D_B"));
		set_textbox("TFormat", GetItem(doc, "T_F"));
		set_textbox("IOParam", GetItem(doc, "I_O"));
	}
	protected void OnAdd(Object s, EventArgs e)
	{
		// When MessageNum(100) returns false, the hidden "max" value is shown in the Msg label and
		// nothing is stored.
		if (!MessageNum(100))
		{
			show_hidden_value_on_lable("max", "Msg");
			return;
		}
		on_add_with_pid(MAC_HEVT, CreateInfo());
	}
}
}
