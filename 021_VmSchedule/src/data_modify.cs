using System.Data;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace VmSchedule
{
/// <summary>
/// Edit form for one entry: once PW matches the row's PWEdit, it stores the record id and reloads
/// the saved date and slot ids into hidden fields, so OnAdd updates this record.
/// </summary>
public class data_modify : data_common1 
{
	protected override void init_page()
	{
		init_title();
		DataRow row=this.row;
		if(row!=null)
		{
			if(!match_pw(Request.QueryString["PW"],row["PWEdit"])) 
				return;
			set_hidden_value("infoid",row["ID"].ToString());
			modify_title_directorytree=row;
			XmlDocument doc=get_xml_information(row);
			SetPage(doc);
			
		    // SetPage shows only display text, so the raw ids are copied separately for
		    // CreateInfo.
		    string de_id=GetItem(doc, "D_E");
		    string tm_id=GetItem(doc, "T_M");
			set_hidden_value("de_id",de_id);
			set_hidden_value("tm_id",tm_id);
		}
	}

}

}
