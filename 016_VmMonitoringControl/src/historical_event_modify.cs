/*
 * Fills the edit form for an existing historical event item. Once the PW query value matches
 * PWEdit, it stores the item ID in the hidden infoid field, passes the row to
 * modify_title_directorytree, and loads the XML settings into the textboxes through SetPage.
 */
using System.Data;
using System.Xml;
using System.Data.OleDb;
using VmInformation;
using VmStorage;
using VmEvent;

namespace VmMonitoringControl
{
public class historical_event_modify : historical_event_common1
{
	protected override void init_page()
	{
		init_title();
		DataRow row = this.row;
		if (row != null)
		{
			if (!match_pw(Request.QueryString["PW"], row["PWEdit"]))
				return;
	
			set_hidden_value("infoid", ((int)row["ID"]).ToString());

			modify_title_directorytree = row;
			XmlDocument doc = get_xml_information(row);

			SetPage(doc);
		}
	}
}
}
