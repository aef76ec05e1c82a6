/*
 * Edits three department settings kept as XML items in the bed-booking options record. Loading the
 * page turns the stored department ids into names in three text boxes, and submitting turns the
 * names back into ids and saves them only if all three resolve to a non-zero id.
 */
using System.Data;
using System.Xml;
using ASP.util;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;

namespace VmBedBooking {
  public class options : common0 {
      protected override void init_page() {
         // Only the first matching row is used; with no row the text boxes stay as they are.
         DataTable dt=get_table("select Information from "+TableName()+" Where PID="+BED_BOOKING_OPTIONS);
         if (dt.Rows.Count>0) {
            XmlDocument doc=get_xml_information(dt.Rows[0]);
            set_textbox("Patient",get_department_name(GetItem(doc,"P_T")));
            set_textbox("Staff1",get_department_name(GetItem(doc,"S_1")));
            set_textbox("Staff2",get_department_name(GetItem(doc,"S_2")));
         } 

         // Users without may_super rights still see the values, but cannot submit them.
         if (!may_super()) {
            Button bn=(Button)FindControl("Submit");
            bn.Enabled=false;
         }
      }

      protected override  void CreateInfo(XmlDocument doc) {
         AddItem(doc,"P_T",get_department_id(get_textbox("Patient")).ToString());
         AddItem(doc,"S_1",get_department_id(get_textbox("Staff1")).ToString());
         AddItem(doc,"S_2",get_department_id(get_textbox("Staff2")).ToString());
      }

      public  void OnSubmit(Object s, EventArgs e){
          int patient=get_department_id(get_textbox("Patient"));
          int staff1=get_department_id(get_textbox("Staff1"));
          int staff2=get_department_id(get_textbox("Staff2"));
          // An id of 0 means the typed name matched no department, so nothing is saved and a
          // message is shown.
          if (patient==0 || staff1==0 || staff2==0)
             set_label("Msg","Wrong department.");
          else on_modify_system(BED_BOOKING_OPTIONS,CreateInfo());
      }

  }

}
