/*
 * Shows a record held in another table, named by the TB query parameter. The user must have the
 * "Limited1" permission and supply the row's view password; the Dept label shows either the table
 * name or a denial message. Without TB, nothing is loaded.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;

using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest{
	public class limited1 : data_common1	{

		protected override void init_page(){

			string tb_name	=	Request.QueryString["TB"];
			string infoid	=	Request.QueryString["ID"];

			if(tb_name != null){
				if(!permission(tb_name, "Limited1"))
					set_label("Dept", "No 'Limited 1' permission to access.");
				else{
					set_label("Dept", tb_name);
					DataRow dr		=	get_row(tb_name, infoid);
					if(dr != null){
						if(!match_pw(Request.QueryString["PW"], dr["PWView"]))
							return ;
						main_title_directorytree = dr;
						XmlDocument doc	=	get_xml_information (dr);

						set_textbox("DT", 		GetItem(doc, "D_T"));
						set_textbox("Drive", 	GetItem(doc, "D_E"));
						set_textbox("simulator", 	GetItem(doc, "S_L"));

						SetPage_main(doc);

						base.infoid		=	dr;
					}
				}
			}
		}
		public void OnReport1 (Object s, EventArgs e) {
			document_link(get_textbox("ReportLink1")) ;
		}
		public void OnReport2 (Object s, EventArgs e) {
			document_link(get_textbox("ReportLink2")) ;
		}
		public void OnSelect (Object s, EventArgs e) {
			SelectAsCurrent();
		}
	}
}
