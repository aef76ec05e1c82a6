/*
 * Shows a saved record read-only. A TB query parameter sends the request to limited1 with the same
 * TB and ID; otherwise the current row is loaded, checked against its view password and displayed.
 * The buttons open the report links or mark the record as current through SelectAsCurrent.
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
	public class data_main : data_common1	{

		protected override void init_page(){

			string tb_name ;
			string infoid	=	Request.QueryString["ID"];

			tb_name			=	Request.QueryString["TB"];
			if(tb_name != null){
				// Records from another table go through limited1, which checks the "Limited1"
				// permission before loading them.
				Response.Redirect("limited1.aspx?TB=" + tb_name+ "&ID=" + infoid);
				return ;
			}

			DataRow dr		=	row ;
			if(dr != null){
				// When the password does not match PWView, the method returns and no fields are
				// filled.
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
