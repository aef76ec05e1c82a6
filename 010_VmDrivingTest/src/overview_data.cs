/*
 * Builds the overview grid. TableFrame defines the flat columns. bind_data keeps the source rows
 * whose D_T date falls between dt1 and dt2 inclusive, copies their XML items into columns, and
 * sets the date range and count labels. GetWhere limits the query to records under PID
 * SYS_INFO-50, which is where OnAdd saves them, plus an optional keyword filter.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using IXRANEX ;

namespace VmDrivingTest	{
	public class overview_data : grid_common1	{
		DataTable TableFrame() {
			DataTable	table		=	new DataTable();
			table.Columns.Add("ID", 		System.Type.GetType("System.Int32"));
			table.Columns.Add("DDate", 		System.Type.GetType("System.DateTime"));
			table.Columns.Add("Title",		System.Type.GetType("System.String"));
			table.Columns.Add("Current",	System.Type.GetType("System.String"));
			table.Columns.Add("Patient",	System.Type.GetType("System.String"));
			table.Columns.Add("Stuff",		System.Type.GetType("System.String"));
			table.Columns.Add("Chicane",	System.Type.GetType("System.String"));
			table.Columns.Add("Straight",	System.Type.GetType("System.String"));
			table.Columns.Add("TotalTime",	System.Type.GetType("System.String"));
			table.Columns.Add("Seed",		System.Type.GetType("System.String"));
			table.Columns.Add("Truck",		System.Type.GetType("System.String"));
			table.Columns.Add("Drive",		System.Type.GetType("System.String"));
			return table;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2){
			string cur_t	=	get_system_info(SYS_INFO+3);
			// The same "simulator,id" list that set_current_list maintains.
			string[] t_list	=	cur_t.Split(',');
			double iTotal	=	0;
			DataTable	dt_temp				=	TableFrame();
			for (int i=0; i<dt.Rows.Count; i++){
				XmlDocument doc;
				DateTime	dd;
				doc				= 	get_xml_information (dt.Rows[i]);
				// D_T must parse as a date; a record without a parseable date makes Parse throw,
				// which aborts the binding.
				dd = 	DateTime.Parse(GetItem(doc, "D_T"));

				if(dd >= dt1 && dd <= dt2){
					DataRow	dr	=	dt_temp.NewRow();
					dr["ID"]		= 	dt.Rows[i]["ID"];
					dr["DDate"] 	=	DateTime.Parse(GetItem(doc, "D_T"));
					dr["Title"] 	=	dt.Rows[i]["Title"];
					dr["Current"] 	=	"";
					// Given the list "S1,5,S2,9", row id 9 gets Current "S2". If an id is listed
					// under several simulators, the last pair wins.
					for(int k = 0; k < t_list.Length/2; k++)
						if(((int)dt.Rows[i]["ID"]).ToString() == t_list[2*k+1])
							dr["Current"]	=	t_list[2*k];

					dr["Patient"]	=	GetItem(doc, "N_1");
					dr["Stuff"]	=	GetItem(doc, "S_F");
					dr["Chicane"]	=	GetItem(doc, "C_E");
					dr["Straight"]	=	GetItem(doc, "S_T");
					dr["TotalTime"]	=	GetItem(doc, "T_T");
					dr["Truck"]	=	GetItem(doc, "T_K");
					dr["Seed"]	=	GetItem(doc, "S_D");
					dr["Drive"]	=	GetItem(doc, "D_E");

					// Counts only the rows inside the date range; it is printed with "F0", so it
					// shows no decimals.
					iTotal	=	iTotal + 1;
					dt_temp.Rows.Add(dr);
				}

			}
			set_label("StartDate",	dt1.ToString("d"));
			set_label("EndDate",	dt2.ToString("d"));
			set_label("Total",		iTotal.ToString("F0"));
			return	dt_temp;
		}
		protected override string GetWhere(){
			// With SYS_INFO at 1000, for example, the filter is "where (PID=950)"; a non-empty
			// keyword clause is appended after " AND".
			string wh	=	"where (PID="+(SYS_INFO-50).ToString()+")";
			string keyword		=	keyword_sql(get_textbox("Keyword"));
			if(keyword != "")
				return wh + " AND" + keyword;
			else
				return wh;
		}
	}
}
