/*
 * Acts as the base for grid pages: rows are listed newest first by DDate. The "Patient" and
 * "Stuff1" row commands open the linked patient or staff record, matched by tag value. Every
 * command, handled or not, is then passed on to base.OnCommand.
 */
using System.Data.SqlClient;

using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest
{
	public class grid_common1 : common0 {
		protected override	void init_page()										{	init_page_0(SYS_INFO, "DDate DESC");	}

		protected override void OnCommand(object sender, DataGridCommandEventArgs e){
			string tb_name;
			switch(e.CommandName){
				case "Patient"	:
					tb_name	=	get_tb_name0(SYS_INFO+2, "P_T");
					// Falls back to TableName0 when system info names no patient table.
					if(tb_name == "")
						tb_name	=	TableName0();
					// The patient is found by its P_I_C tag value, not by row id.
					open_information_with_tb_pid_tag_value(tb_name, SYS_INFO+50, "P_I_C", get_tag_value(e, "P_I_C"));
					break;
				case "Stuff1"	:
					tb_name	=	get_tb_name0(SYS_INFO+2, "S_T");
					if(tb_name == "")
						tb_name	=	TableName0();
					open_information_with_tb_pid_tag_value(tb_name, SYS_INFO-350, "H_R_S", get_tag_value(e, "H_R_S"));
					break;
				default		:
					break;
			}
			base.OnCommand(sender, e);
		}
	}
}
