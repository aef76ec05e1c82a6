using System.Data;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace VmSchedule
{
/// <summary>
/// Read-only view of one entry, shown only when the PW query value matches the row's PWView.
/// </summary>
public class data_main : data_common1 
{
	protected override void init_page()
	{
		DataRow row=this.row;
		if(row!=null)
		{
			if(!match_pw(Request.QueryString["PW"],row["PWView"])) 
				return;
			main_title_directorytree=row;
			XmlDocument doc=get_xml_information(row);
			SetPage(doc);
		}
	}


}
}
