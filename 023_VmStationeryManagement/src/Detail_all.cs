/*
 * Lists each put-in and take-out record whose date falls inside the chosen range, one grid row per
 * record. init_page starts the base listing with SYS_INFO and DDate. GetWhere limits rows to PID
 * 100400 or 100401, plus any keyword filter. bind_data turns each kept record's XML into the flat
 * columns of TableFrame and puts the quantity into PutIn or TakeOut according to its PID.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;


namespace VmStationeryManagement
{
  public class detail_all : VmStationeryManagement.common0
  {
	protected override void init_page(){
            this.init_page_0(SYS_INFO,"DDate");
	}
	private DataTable TableFrame()
	{
		DataTable dt=new DataTable();
		dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
		dt.Columns.Add(new DataColumn("DDate",System.Type.GetType("System.DateTime")));
		dt.Columns.Add(new DataColumn("Title",System.Type.GetType("System.String")));
              
            dt.Columns.Add(new DataColumn("Staff",System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Item",System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Other",System.Type.GetType("System.String")));
		  
		  dt.Columns.Add(new DataColumn("PutIn" ,System.Type.GetType("System.Int32")));//数量
		  dt.Columns.Add(new DataColumn("TakeOut" ,System.Type.GetType("System.Int32")));//数量
		
	  return dt;
	}
	protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
	{
		DataTable new_table=TableFrame();
		for(int i=0;i<dt.Rows.Count;i++){
			XmlDocument doc=this.get_xml_information(dt.Rows[i]);
			// Both ends of the range are inclusive, and a D_T that DateTime.Parse cannot read
			// throws.
			System.DateTime dx=System.DateTime.Parse(this.GetItem(doc,"D_T"));
			if(dx>=dt1 && dx<=dt2){
				DataRow row=new_table.NewRow();
				row["ID"]=dt.Rows[i]["ID"];
				row["DDate"]=System.DateTime.Parse(this.GetItem(doc,"D_T"));
				row["Title"]=dt.Rows[i]["Title"];

                    row["Staff"]=GetItem(doc,"S_T");
                    row["Item"]=GetItem(doc,"I_T");
                    row["Other"]=GetItem(doc,"O_I");

				// A quantity that does not parse stays 0 instead of failing the page. Whichever of
				// PutIn or TakeOut does not match the PID is left empty.
				double dc=0;
				try{
                            dc=(double.Parse(GetItem(doc,"N_M")));
				}catch(Exception)
				{}

                    if((int)dt.Rows[i]["PID"]==STA_PTIN)row["PutIn"]=dc;
                    if((int)dt.Rows[i]["PID"]==STA_TOUT)row["TakeOut"]=dc;
				
				new_table.Rows.Add(row);
			}
		}
		this.set_label_value("StartDate",dt1.ToString("d"));
		this.set_label_value("EndDate",dt2.ToString("d"));
		return new_table;
	}              

	protected override string GetWhere()
	{
            string s="where (PID=100400 OR PID=100401)";
            string ssql=keyword_sql(this.get_textbox("Keyword"));
            // keyword_sql's result is appended directly after AND, so it has to start with its own
            // space.
            if(ssql!="")return s+" AND"+ssql;
            else return s;
	}
  }
}
