/*
 * Holds the form logic shared by the add, modify and view pages for a driving-test record. The
 * form carries three optional links: a patient, a parameter set and a staff member. Each link is
 * an id plus a display name kept in hidden fields (lk_idN, lk_nmN). The OnGo handlers set a link
 * from a lookup and the OnClear handlers drop it. CreateInfo writes the form into XML item keys,
 * and SetPage (edit) and SetPage_main (view) read the same keys back. SelectAsCurrent writes a
 * simulator file and records the record as current in a comma list in system info.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.IO ;

using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest
{
	public class data_common1 : common0
	{
		protected void DisableEnable(){}

		protected void OnAdd (Object s, EventArgs e) {
			// When MessageNum(30) fails, the "max" hidden message is shown and nothing is posted.
			// Otherwise the record is saved under parent id SYS_INFO-50, the same PID that
			// overview_data.GetWhere filters on.
			if(!MessageNum(30))
				show_hidden_value_on_lable("max", "Msg");
			else
				on_add_with_pid(SYS_INFO-50, CreateInfo());
		}

		/// <summary>
		/// Resolves the patient link: the table name comes from system info SYS_INFO+2 under "P_T",
		/// and the row id comes from lk_id1. A hit fills the fields and locks the name box; a miss
		/// clears the link.
		/// </summary>
		protected void OnGo1 (Object s, EventArgs e) {
			DataRow dr	=	null ;
			string tb_name	=	get_tb_name0(SYS_INFO+2, "P_T");
			dr	=	get_row(tb_name, get_hidden_value("lk_id1"));
			if(dr != null){
				XmlDocument doc	=	get_xml_information(dr);
				set_label("PatientID", GetItem(doc, "P_I_C"));
				set_textbox("PatientName", GetItem(doc, "G_N") + " " + GetItem(doc, "S_N"));
				set_label("PatientDOB", GetItem(doc, "D_B"));
				set_hidden_value("lk_id1", ((int)dr["ID"]).ToString());
				// Stores the same "given surname" text that goes into PatientName, for example
				// "Ann Lee". Later checks compare the two strings to detect whether the user
				// edited the name after linking.
				set_hidden_value("lk_nm1", GetItem(doc, "G_N") + " " + GetItem(doc, "S_N"));
				disable_textbox("PatientName");
			}
			else{
				set_label("PatientID", "");
				set_textbox("PatientName", "");
				set_label("PatientDOB", "");
				set_hidden_value("lk_id1", "");
				set_hidden_value("lk_nm1", "");
			}
		}
		/// <summary>
		/// Resolves the parameter-set link from the "P_S" table and copies its values into the
		/// form. The value boxes and Drive are then locked, so the saved values match the linked
		/// set.
		/// </summary>
		protected void OnGo2 (Object s, EventArgs e) {
			DataRow dr	=	null ;
			string tb_name	=	get_tb_name0(SYS_INFO+2, "P_S");
			dr	=	get_row(tb_name, get_hidden_value("lk_id2"));
			if(dr != null){
				XmlDocument doc	=	get_xml_information(dr);
				set_label("ParametersTitle", (string)dr["Title"]);
				set_textbox("Chicane", GetItem(doc, "C_E"));
				set_textbox("Straight", GetItem(doc, "S_T"));
				set_textbox("TotalTime", GetItem(doc, "T_T"));
				set_textbox("Truck", GetItem(doc, "T_K"));
				set_textbox("Seed", GetItem(doc, "S_D"));
				RadioButtonList r_b	=	(RadioButtonList)FindControl("Drive");
				// Any stored value other than "Left", including an empty one, selects "Right".
				if(GetItem(doc, "D_E") == "Left")
					r_b.SelectedValue	=	"Left";
				else
					r_b.SelectedValue	=	"Right";
				set_hidden_value("lk_id2", ((int)dr["ID"]).ToString());
				set_hidden_value("lk_nm2", (string)dr["Title"]);
				disable_textbox("Chicane");
				disable_textbox("Straight");
				disable_textbox("TotalTime");
				disable_textbox("Truck");
				disable_textbox("Seed");
				disable_radiobuttonlist("Drive");
			}
			else{
				set_label("ParametersTitle", "");
				set_textbox("Chicane", "");
				set_textbox("Straight", "");
				set_textbox("TotalTime", "");
				set_textbox("Truck", "");
				set_textbox("Seed", "");
				set_hidden_value("lk_id2", "");
				set_hidden_value("lk_nm2", "");
			}
		}
		/// <summary>
		/// Resolves the staff link from the "S_T" table, following the same pattern as OnGo1.
		/// </summary>
		protected void OnGo3 (Object s, EventArgs e) {
			DataRow dr	=	null ;
			string tb_name	=	get_tb_name0(SYS_INFO+2, "S_T");
			dr	=	get_row(tb_name, get_hidden_value("lk_id3"));
			if(dr != null){
				XmlDocument doc	=	get_xml_information(dr);
				set_textbox("StaffName", GetItem(doc, "G_N") + " " + GetItem(doc, "S_N"));
				set_label("StaffID", GetItem(doc, "H_R_S"));
				set_hidden_value("lk_id3", ((int)dr["ID"]).ToString());
				set_hidden_value("lk_nm3", GetItem(doc, "G_N") + " " + GetItem(doc, "S_N"));
				disable_textbox("StaffName");
			}
			else{
				set_textbox("StaffName", "");
				set_hidden_value("lk_id3", "");
				set_hidden_value("lk_nm3", "");
			}
		}
		/// <summary>
		/// Drops the patient link and unlocks the name so it can be typed as free text.
		/// </summary>
		protected void OnClear1 (Object s, EventArgs e) {
			set_label("PatientID", "");
			set_textbox("PatientName", "");
			set_label("PatientDOB", "");
			set_hidden_value("lk_id1", "");
			set_hidden_value("lk_nm1", "");
			enable_textbox("PatientName");
		}
		protected void OnClear2 (Object s, EventArgs e) {
			set_label("ParametersTitle", "");
			set_textbox("Chicane", "");
			set_textbox("Straight", "");
			set_textbox("TotalTime", "");
			set_textbox("Truck", "");
			set_textbox("Seed", "");
			set_hidden_value("lk_id2", "");
			set_hidden_value("lk_nm2", "");
			enable_textbox("Chicane");
			enable_textbox("Straight");
			enable_textbox("TotalTime");
			enable_textbox("Truck");
			enable_textbox("Seed");
			enable_radiobuttonlist("Drive");
		}
		protected void OnClear3 (Object s, EventArgs e) {
			set_textbox("StaffName", "");
			set_label("StaffID", "");
			set_hidden_value("lk_id3", "");
			set_hidden_value("lk_nm3", "");
			enable_textbox("StaffName");
		}
		protected void OnPatientDetail(Object s, EventArgs e){
			// Opens the detail only while the link is intact: the id must be set and the name box
			// must still equal the stored name. If the user retyped "Ann Lee" as "A. Lee", the
			// noinfo page is shown instead.
			if(get_hidden_value("lk_id1") != "" && get_hidden_value("lk_nm1") == get_textbox("PatientName")){
				string tb_name	=	get_tb_name0(SYS_INFO+2, "P_T");
				open_information_with_tb_pid_id(tb_name, SYS_INFO+50, get_hidden_value("lk_id1"));
			}
			else
				Response.Redirect("../../common/noinfo.htm");
		}
		protected void OnStaffDetail(Object s, EventArgs e){
			if(get_hidden_value("lk_id3") != "" && get_hidden_value("lk_nm3") == get_textbox("StaffName")){
				string tb_name	=	get_tb_name0(SYS_INFO+2, "S_T");
				// Staff details use parent id SYS_INFO-350 and patient details use SYS_INFO+50;
				// grid_common1.OnCommand uses the same pair.
				open_information_with_tb_pid_id(tb_name, SYS_INFO-350, get_hidden_value("lk_id3"));
			}
			else
				Response.Redirect("../../common/noinfo.htm");
		}
		protected void OnDefaultName1(Object s, EventArgs e){
			string datayear	=	get_information(SYS_INFO+2, "D_Y");
			string link1		=	"file://";
			if(datayear != "")
				link1 += datayear + "/";
			link1 += get_textbox("Title")+".txt";
			set_textbox("ReportLink1", link1);
		}
		protected void OnDefaultName2(Object s, EventArgs e){
			string datayear	=	get_information(SYS_INFO+2, "D_Y");
			string link2		=	"file://";
			if(datayear != "")
				link2 += datayear + "/";
			link2 += get_textbox("Title")+".xls";
			set_textbox("ReportLink2", link2);
		}
		/// <summary>
		/// Serializes the form into XML items. The keys must stay in step with SetPage,
		/// SetPage_main and overview_data.bind_data, which read them back.
		/// </summary>
		protected override void CreateInfo(XmlDocument doc) {
			// Stored as a long date string; overview_data.bind_data parses it back with
			// DateTime.Parse.
			AddItem(doc, "D_T", 	get_date("DA3", "DA2", "DA1").ToLongDateString());
			AddItem(doc, "P_I_C", 	get_label("PatientID"));
			AddItem(doc, "N_1", 	get_textbox("PatientName"));
			AddItem(doc, "D_B", 	get_label("PatientDOB"));
			AddItem(doc, "D_R_P", 	get_hidden_value("lk_id2"));
			AddItem(doc, "C_E", 	get_textbox("Chicane"));
			AddItem(doc, "S_T", 	get_textbox("Straight"));
			AddItem(doc, "T_T", 	get_textbox("TotalTime"));
			AddItem(doc, "T_K", 	get_textbox("Truck"));
			AddItem(doc, "S_D", 	get_textbox("Seed"));
			AddItem(doc, "H_R_S", 	get_label("StaffID"));
			AddItem(doc, "S_F", 	get_textbox("StaffName"));
			AddItem(doc, "S_L", 	get_dropdownlist("simulator"));
			AddItem(doc, "R_1",		get_textbox("ReportLink1"));
			AddItem(doc, "R_2",		get_textbox("ReportLink2"));
			AddItem(doc, "O_I", 	get_textbox("OtherInfo"));
			RadioButtonList r_b	=	(RadioButtonList)FindControl("Drive");
			if(r_b.SelectedValue == "Left")
				AddItem(doc, "D_E", 	"Left");
			else
				AddItem(doc, "D_E", 	"Right");
			// The patient id is saved only while the link is intact. A name edited after linking
			// is stored as free text with an empty I_D_1.
			if(get_hidden_value("lk_id1") != "" && get_hidden_value("lk_nm1") == get_textbox("PatientName"))
				AddItem(doc, "I_D_1" , get_hidden_value("lk_id1"));
			else
				AddItem(doc, "I_D_1" , "");
			if(get_hidden_value("lk_id3") != "" && get_hidden_value("lk_nm3") == get_textbox("StaffName"))
				AddItem(doc, "I_D_3" , get_hidden_value("lk_id3"));
			else
				AddItem(doc, "I_D_3" , "");
		}
		/// <summary>
		/// An empty id skips the table lookup and leaves the title empty.
		/// </summary>
		void SetParametersTitle(string lk_id2){
			string tb_name		=	get_tb_name0(SYS_INFO+2, "P_S");
			string title		= "";
			if(lk_id2 != "")
				title		=	get_title(tb_name, lk_id2);
			set_hidden_value("lk_id2", lk_id2);
			set_label("ParametersTitle", title);
		}

		/// <summary>
		/// Fills the edit form from a saved record. The hidden names are copied from the stored
		/// names so the link checks pass until the user edits them.
		/// </summary>
		protected void SetPage(XmlDocument doc) {
			set_label("PatientID", GetItem(doc, "P_I_C"));
			set_textbox("PatientName", GetItem(doc, "N_1"));
			set_label("PatientDOB", GetItem(doc, "D_B"));
			SetParametersTitle(GetItem(doc, "D_R_P"));
			set_textbox("Chicane", GetItem(doc, "C_E"));
			set_textbox("Straight", GetItem(doc, "S_T"));
			set_textbox("TotalTime", GetItem(doc, "T_T"));
			set_textbox("Truck", GetItem(doc, "T_K"));
			set_textbox("Seed", GetItem(doc, "S_D"));
			set_label("StaffID", GetItem(doc, "H_R_S"));
			set_textbox("StaffName", GetItem(doc, "S_F"));
			set_textbox("ReportLink1", GetItem(doc, "R_1"));
			set_textbox("ReportLink2", GetItem(doc, "R_2"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
			set_hidden_value("lk_id1", 	GetItem(doc, "I_D_1"));
			set_hidden_value("lk_id3", 	GetItem(doc, "I_D_3"));
			set_hidden_value("lk_nm1", 	GetItem(doc, "N_1"));
			set_hidden_value("lk_nm3", 	GetItem(doc, "S_F"));
			if(get_hidden_value("lk_id1") != "")
				disable_textbox("PatientName");
			// Parameter values that came from a linked set are locked again, as OnGo2 does.
			if(GetItem(doc, "D_R_P") != ""){
				disable_textbox("Chicane");
				disable_textbox("Straight");
				disable_textbox("TotalTime");
				disable_textbox("Truck");
				disable_textbox("Seed");
				disable_radiobuttonlist("Drive");
			}
			if(get_hidden_value("lk_id3") != "")
				disable_textbox("StaffName");
		}

		/// <summary>
		/// Fills the read-only view. Here the ids and the parameter title go into textboxes rather
		/// than labels, and no fields are locked.
		/// </summary>
		protected void SetPage_main(XmlDocument doc) {

			set_textbox("PatientID", GetItem(doc, "P_I_C"));
			set_textbox("PatientName", GetItem(doc, "N_1"));
			string tb_name	=	get_tb_name0(SYS_INFO+2, "P_S");
			string param_title	=	"";
			string param_id		=	GetItem(doc, "D_R_P");
			if(param_id != ""){
				param_title		=	get_title(tb_name, param_id);
			}
			set_textbox("ParametersTitle", param_title);
			set_textbox("Chicane", GetItem(doc, "C_E"));
			set_textbox("Straight", GetItem(doc, "S_T"));
			set_textbox("TotalTime", GetItem(doc, "T_T"));
			set_textbox("Truck", GetItem(doc, "T_K"));
			set_textbox("Seed", GetItem(doc, "S_D"));
			set_textbox("StaffID", GetItem(doc, "H_R_S"));
			set_textbox("StaffName", GetItem(doc, "S_F"));
			set_textbox("ReportLink1", GetItem(doc, "R_1"));
			set_textbox("ReportLink2", GetItem(doc, "R_2"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
			set_hidden_value("lk_id1", 	GetItem(doc, "I_D_1"));
			set_hidden_value("lk_id3", 	GetItem(doc, "I_D_3"));
			set_hidden_value("lk_nm1", 	GetItem(doc, "N_1"));
			set_hidden_value("lk_nm3", 	GetItem(doc, "S_F"));
		}
		/// <summary>
		/// Writes simulator_&lt;name&gt;.txt under the application path (inside the data-year
		/// folder when one is set) and then records this record as the simulator's current one.
		/// </summary>
		protected void SelectAsCurrent(){
			string datayear	=	get_information(SYS_INFO+2, "D_Y");
			string path	=	Request.ApplicationPath;
			// Ensures a trailing slash so that, for example, "/app" becomes "/app/Y1/".
			if(path[path.Length-1] != '/')
				path += "/";
			if(datayear != "")
				path = path + datayear + "/";

			// The base folder is normalized to end in exactly one separator. The prefix test below
			// therefore matches whole folder names only.
			string	base_dir	=	Path.GetFullPath(MapPath(path)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string	full_path	=	Path.GetFullPath(Path.Combine(base_dir, "simulator_" + get_textbox("simulator")+".txt"));
			// A simulator name that resolves outside the base folder, such as one containing
			// "..\", makes the method return without writing the file or updating the current
			// list.
			if(!full_path.StartsWith(base_dir, StringComparison.OrdinalIgnoreCase))
				return;
			StreamWriter sw	=	new StreamWriter(full_path);
			sw.WriteLine("Test ID=" + get_hidden_value("infoid"));
			sw.WriteLine("Title=" + get_title(Request.QueryString["TB"], get_hidden_value("infoid")));
			if(get_textbox("PatientID") != "")
				sw.WriteLine("Patient ID=" + get_textbox("PatientID"));
			if(get_textbox("PatientName") != "")
				sw.WriteLine("Patient Name=" + get_textbox("PatientName"));
			sw.WriteLine("Chicane="+		get_textbox("Chicane"));
			sw.WriteLine("Straight="+		get_textbox("Straight"));
			sw.WriteLine("Total Time="+		get_textbox("TotalTime"));
			sw.WriteLine("Number of trucks="+get_textbox("Truck"));
			sw.WriteLine("Seed=" + 			get_textbox("Seed") + "\n\r");
			sw.WriteLine("Drive=" + 		get_textbox("Drive") + "\n\r");
			sw.WriteLine("Result=" + 		Path.GetFileName(get_textbox("ReportLink1")));
			sw.Flush();
			sw.Close();
			show_hidden_value_on_lable("s_s", "Msg");
			set_current_list(get_textbox("simulator"), get_hidden_value("infoid"));
		}
		/// <summary>
		/// System info SYS_INFO+3 holds "simulator,id" pairs. Given "S1,5,S2,9", simulator S2 with
		/// id 12 yields "S1,5,S2,12". Simulator S3 with id 12 instead appends a pair, giving
		/// "S1,5,S2,9,S3,12".
		/// </summary>
		protected void set_current_list(string simulator, string infoid){
			string str		=	"";
			string cur_t	=	get_system_info(SYS_INFO+3);

			string[] t_list = cur_t.Split(',');
			int found	=	0;
			if(t_list != null)
				for(int i=0; i<t_list.Length/2; i++){
					if(t_list[2*i] == simulator){
						t_list[2*i+1] = infoid;
						found		=	1;
					}
					if(i == 0)
						str	=	t_list[2*i] + "," + t_list[2*i+1];
					else
						str	=	str + "," + t_list[2*i] + "," + t_list[2*i+1];
				}
			if(found == 0)
				if(str == "")
					str	=	simulator + "," + infoid;
				else
					str	=	str + "," + simulator + "," + infoid;
			set_system_info(SYS_INFO+3, str);
		}
	}
}
