/*
 * Totals issued quantities per item over a date range, mirroring statistics_item with staff and
 * item swapped and reading only PID 100401 records. GroupList is filled from the staff list and
 * copies its choice into Group; when Group is not empty, only that staff member's records are
 * kept. Item names in sc and sums in al share indexes and are copied into the result table in
 * first-seen order.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;
using System.Collections;
using System.Collections.Specialized;


namespace VmStationeryManagement
{
  public class statistics_staff : VmStationeryManagement.common0
  {
	protected void OnGroupListChange(System.Object sender, EventArgs e){
             this.set_list_to_textbox("GroupList","Group");
	}
	protected override void init_page(){
             this.set_info_to_list(STA_STLS,"GroupList");
             this.init_page_0(SYS_INFO,"Item");
	}
	
	private DataTable TableFrame()
	{
		DataTable dt=new DataTable();
            dt.Columns.Add(new DataColumn("Item",System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Number",System.Type.GetType("System.Int32")));
	  
	  return dt;
	}

	protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
	{
              string staff=this.get_textbox("Group");
              // An empty filter is shown as All.
              if(staff=="")this.set_label("NM","All");
              else this.set_label("NM",staff);
              
              StringCollection sc=new StringCollection();
              ArrayList al=new ArrayList();

		DataTable new_table=TableFrame();
		for(int i=0;i<dt.Rows.Count;i++){
			XmlDocument doc=this.get_xml_information(dt.Rows[i]);
			System.DateTime dx=System.DateTime.Parse(this.GetItem(doc,"D_T"));
			if(dx>=dt1 && dx<=dt2){
                           bool wanted=true;
                           if(staff!="" && staff!=GetItem(doc,"S_T"))wanted=false;
                           if(wanted){
				string it=GetItem(doc,"I_T");
				// int.Parse throws on a quantity that is not a whole number, unlike the tolerant
				// parse in detail_all.
				int num=int.Parse(GetItem(doc,"N_M"));
                                    // For example, records (Pens, 5), (Paper, 1), (Pens, 2) give
                                    // sc = Pens, Paper and al = 7, 1.
                                    if(!sc.Contains(it)){               
                                              sc.Add(it);al.Add(num);}
                                    else{
                                              int y=sc.IndexOf(it);
                                              al[y]=(int)al[y]+num;
                                    }
                           }
			}
		}

            for(int i=0;i<sc.Count;i++){
                     DataRow row=new_table.NewRow();row["Item"]=sc[i];row["Number"]=al[i];
                     new_table.Rows.Add(row);
            }

		this.set_label("StartDate",dt1.ToString("d"));
		this.set_label("EndDate",dt2.ToString("d"));
		return new_table;
	}
	              

	protected override string GetWhere()
	{
            string s="where (PID=100401)";
            // basic_sql's text follows AND directly, so it has to start with a space.
            return s+" AND"+this.basic_sql();
	}
  }
}
