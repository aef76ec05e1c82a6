/*
 * Edit page: loads the group list and the current row, and fills the form if PW matches PWEdit.
 */
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace VmCustomer
{
	public class data_modify : data_common1
	{

		protected override void init_page()
		{
			init_title();
			set_info_to_list(CTM_GPLS,"GroupList");
			DataRow r=row;
			if(r!=null)
			{
				if(!match_pw(Request.QueryString["PW"],r["PWEdit"]))return;
				
				// Keeps the record ID in a hidden field, so a postback knows which record to
				// update.
				set_hidden_value("infoid", ((int)r["ID"]).ToString());
				modify_title_directorytree=r;
				XmlDocument infoDoc=get_xml_information(r);
				SetPage(infoDoc);
			}
		}
	}
}
