/*
 * Shows a bed roster for a chosen date range as a grid with three rows per day (Morning,
 * Afternoon, Evening) and eight bed columns. Each booking row from the query fills its bed's cell
 * in all three rows of its day with that period's text. It also writes the booking ID into a
 * hidden comma-separated ID list. Clicking a cell reads that list back and opens the add page when
 * the bed's entry is 0, or the modify page for that booking ID otherwise.
 */
using System.Data;
using System.Xml;
using ASP.util;
using Vm1;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;

namespace VmBedBooking {
  public class tool_roster_view : common0 {
    protected override void init_page(  ) {
       set_date_dropdownlist("DA3","DA2","DA1",15);
       // The default range runs from today to six days on, a seven-day week.
       set_date("DA3","DA2","DA1",DateTime.Now);
       set_date_dropdownlist("DB3","DB2","DB1",15,1);
       set_date("DB3","DB2","DB1",DateTime.Now.AddDays(6));

       set_label("BusinessName",get_information(51,"B_N")); 

       // The same period handler a user triggers is run here, so the grid has data on first
       // display.
       OnPeriod(null,EventArgs.Empty);
    }

    DataTable TableFrame() {
       DataTable dt=new DataTable();
       dt.Columns.Add("ID",System.Type.GetType("System.String"));
       dt.Columns.Add("DDate",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed1",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed2",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed3",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed4",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed5",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed6",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed7",System.Type.GetType("System.String"));
       dt.Columns.Add("Bed8",System.Type.GetType("System.String"));
       return dt;
    }

    protected override DataTable bind_data(DataTable t,DateTime dt1,DateTime dt2) {
       // Placeholder text for a bed with no booking in that slot.
       string Null="&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp&nbsp";
       DataTable dt=TableFrame();
       // The range is inclusive, so dt1 Monday and dt2 Sunday give 6+1 = 7 days and 21 rows.
       int d=(dt2-dt1).Days+1;
       for (int i=0;i<d;i++) {
          for (int j=0;j<3;j++) {
             DataRow dr=dt.NewRow();
               // There is one entry per bed, in bed order, and "0" marks a free bed.
               dr["ID"]="0,0,0,0,0,0,0,0";
               switch (j) {
               case 0: dr["DDate"]=dt1.AddDays(i).ToShortDateString()+" Morning"; 
                       break;
               case 1: dr["DDate"]=dt1.AddDays(i).ToShortDateString()+" Afternoon"; 
                       break;
               case 2: dr["DDate"]=dt1.AddDays(i).ToShortDateString()+" Evening"; 
                       break;
               }
               dr["Bed1"]=Null; 
               dr["Bed2"]=Null; 
               dr["Bed3"]=Null; 
               dr["Bed4"]=Null; 
               dr["Bed5"]=Null; 
               dr["Bed6"]=Null; 
               dr["Bed7"]=Null; 
               dr["Bed8"]=Null; 
             dt.Rows.Add(dr);
          }
       }

       for  (int  i=0;i<t.Rows.Count;i++) {
         XmlDocument doc=get_xml_information(t.Rows[i]);
         int bed=Int32.Parse(GetItem(doc,"B_D"));
         DateTime dtt=(DateTime)t.Rows[i]["DT1"];
         // The day offset picks rows 3*day to 3*day+2, so a booking on dt1+2 fills rows 6, 7 and
         // 8. This relies on DT1 lying within the range and B_D being 1 to 8.
         int  day=(dtt-dt1).Days;
         for (int j=0;j<3;j++) {
            string[] ids=((string)dt.Rows[3*day+j]["ID"]).Split(',');
            ids[bed-1]=t.Rows[i]["ID"].ToString();
            dt.Rows[3*day+j]["ID"]=string.Join(",",ids);
            string txt=null;
            switch (j) {
            case 0: txt=GetItem(doc,"M_N");break;
            case 1: txt=GetItem(doc,"A_N");break;
            case 2: txt=GetItem(doc,"E_N");break;
            }
            // Columns 0 and 1 are ID and DDate, so bed 1 lands in column 2, Bed1.
            dt.Rows[3*day+j][bed+1]=txt; 
         }   
      }   
      DataGrid dg=(DataGrid)FindControl("grid");
      dg.DataSource=dt;
      dg.DataBind();
      set_label_value("StartDate",dt1.ToString("d") );
      set_label_value("EndDate",dt2.ToString("d") );
      return dt;
    }

    protected override void OnCommand(Object sender,DataGridCommandEventArgs e){
       string Bed="0";

       switch (e.CommandName) {
       case "Bed1": Bed="1";break;
       case "Bed2": Bed="2";break;
       case "Bed3": Bed="3";break;
       case "Bed4": Bed="4";break;
       case "Bed5": Bed="5";break;
       case "Bed6": Bed="6";break;
       case "Bed7": Bed="7";break;
       case "Bed8": Bed="8";break;
       }
       // Cells[0] holds the row's ID list. For a date cell like "3/5/2024 Morning", splitting
       // Cells[1] on a space keeps only the date for the add page.
       string id=e.Item.Cells[0].Text.Split(',')[Int32.Parse(Bed)-1];
       if (id=="0")
          Response.Redirect("../Roster/main.add.aspx?Bed="+Bed+"&DT="+e.Item.Cells[1].Text.Split(' ')[0]);
       else
          Response.Redirect("../Roster/main.modify.aspx?ID="+id);
    }

    /// <summary>
    /// Left empty, so this view hides no edit controls.
    /// </summary>
    protected override void HideEdit(DataGrid grid){}

    protected override string GetWhere() {
       // The two ? parameters take the start and end dates, and both bounds are inclusive.
       return "where (PID="+BED_BOOKING_ROSTER_DATA  +")AND DT1>=? AND DT1<=? AND "+basic_sql();
    }


  }
}
