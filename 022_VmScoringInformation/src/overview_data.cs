/*
 * Record overview: GetWhere builds the SQL filter, bind_data turns each in-range record's XML into
 * a display row, and OnCommand opens the patient or staff record linked from a grid row. The
 * target table comes from SCI_OPTS, falling back to TableName0() when none is set.
 */
namespace VmScoringInformation
{
	using System;
	using System.Data;
	using System.Xml;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class overview_common1:common0
	{
		protected override void init_page(){init_page_0(SYS_INFO,"DField DESC","D_O");}
		protected override void OnCommand(Object sender, DataGridCommandEventArgs e)
		{
			string tb;
			switch(e.CommandName)
			{
				// The patient is found by matching its P_I_C with this record's P_I_C. Both staff
				// commands search H_R_S, with the tech using H_R_S and the scorer using H_R_S_2.
				case "Patient":
				    tb=get_tb_name0(SCI_OPTS,"P_T");
                    if(tb=="") tb=TableName0();
					open_information_with_tb_pid_tag_value(tb,PIC_DATA,"P_I_C",get_tag_value(e,"P_I_C"));
					break;
				case "Stuff1":
				    tb=get_tb_name0(SCI_OPTS,"S_T");
                    if(tb=="") tb=TableName0();
					open_information_with_tb_pid_tag_value(tb,HRS_DATA,"H_R_S",get_tag_value(e,"H_R_S"));
					break;
				case "Stuff2":
				    tb=get_tb_name0(SCI_OPTS,"S_T");
                    if(tb=="") tb=TableName0();
					open_information_with_tb_pid_tag_value(tb,HRS_DATA,"H_R_S",get_tag_value(e,"H_R_S_2"));
					break;
			}
		    // Runs for every command name, including the three handled above.
		    base.OnCommand(sender,e);
		}

          protected override DateTime get_first_date()
          {
              return get_first_date(GetWhere(),"D_O");
          }

          protected override string GetWhere()
          {
              string where=get_hidden_value("where");
              string ss="where (PID="+SCI_DATA+")";
              // Quotes are doubled for SQL, and the value is wrapped in escaped &gt; and &lt;
              // markers to match a whole element value: 'Sleep' matches &gt;Sleep&lt; but not
              // &gt;Sleep study&lt;.
              if(where!="") ss=ss+ " AND Information LIKE '%&gt;"+where.Replace("'","''")+"&lt;%'";
              string s=keyword_sql(get_textbox("Keyword"));
              if(s!="") return ss+" AND"+s;
              else return ss;
          }
    }

	public class overview_data:overview_common1
	{
		DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("DField",System.Type.GetType("System.DateTime")));                                                              
			dt.Columns.Add(new DataColumn("Title",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Patient",System.Type.GetType("System.String")));                                                              
			dt.Columns.Add(new DataColumn("Room",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Type",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Tech",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Scorer",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Scored",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("DVD",System.Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Checked",System.Type.GetType("System.String")));
			return dt;
		}

		/// <summary>
		/// total is a double, hence the F0 format when printed.
		/// </summary>
		protected override DataTable bind_data(DataTable dt,DateTime dt1,DateTime dt2)
		{
              double total=0;
              DataTable dt3=TableFrame();
              for(int i=0;i<dt.Rows.Count;i++)
              {
                  XmlDocument doc=get_xml_information(dt.Rows[i]);
				  DateTime d=DateTime.Parse(GetItem(doc,"D_O"));
				  if(d>=dt1 && d<=dt2)
				  {
					  DataRow row=dt3.NewRow();
                      row["ID"]=dt.Rows[i]["ID"];
					  row["DField"]=DateTime.Parse(GetItem(doc,"D_O"));
                      row["Title"]=dt.Rows[i]["Title"];
					  row["Patient"]=GetItem(doc,"P_N");
					  row["Room"]=GetItem(doc,"R_M");
					  row["Type"]=GetItem(doc,"S_T");
					  row["Tech"]=GetItem(doc,"N_T");
					  row["Scorer"]=GetItem(doc,"S_R");
					  row["DVD"]=GetItem(doc,"D_V");
				  
					  string Scored=GetItem(doc,"S_C");
					  string Checked=GetItem(doc,"D_C");

					  // Scored shows No for Unscored or any unknown value. Checked stays blank for
					  // Not backed up.
					  row["Scored"]="No";
					  if(Scored=="In progress") row["Scored"]="In progress";
					  if(Scored=="Scored"  )    row["Scored"]="Yes";

					  row["Checked"]="";
					  if(Checked=="Checked" )     row["Checked"]="Yes";
					  if(Checked=="Not Checked" ) row["Checked"]="No";

					  total++;
					  dt3.Rows.Add(row);
				  }
              }
			  set_label("StartDate",dt1.ToString("d"));
			  set_label("EndDate",dt2.ToString("d"));
			  set_label("Total",total.ToString("F0"));
			  return dt3;
		}
	}
}
