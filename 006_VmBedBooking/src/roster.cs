/*
 * Reads and writes a bed roster entry: roster_common1 maps the Bed, Morning, Afternoon and Evening
 * text boxes to XML items and back, roster_add prefills bed and date from the query string and
 * saves a new entry, and roster_modify and roster_main fill the form only when the query string's
 * PW matches the row's edit or view password.
 */
using System;
using System.Data;
using System.Xml;

// The Roster pages tool.roster.view.cs opens (and VM_Plugin 102300's view page), for
// which no class exists: a booking of bed B_D on day DT1 with the morning, afternoon and evening
// names M_N, A_N, E_N.
namespace VmBedBooking {
  public class roster_common1 : common0 {
    /// <summary>
    /// The date is not an item: OnAdd and OnModify pass it as a separate DateTime, and SetPage
    /// reads it back from the row's DT1 column.
    /// </summary>
    protected override void CreateInfo(XmlDocument doc) {
       AddItem(doc,"B_D",get_textbox("Bed"));
       AddItem(doc,"M_N",get_textbox("Morning"));
       AddItem(doc,"A_N",get_textbox("Afternoon"));
       AddItem(doc,"E_N",get_textbox("Evening"));
    }

    protected void SetPage(DataRow dr) {
       XmlDocument doc=get_xml_information(dr);
       set_textbox("Bed",GetItem(doc,"B_D"));
       set_textbox("Morning",GetItem(doc,"M_N"));
       set_textbox("Afternoon",GetItem(doc,"A_N"));
       set_textbox("Evening",GetItem(doc,"E_N"));
       set_textbox("DT",((DateTime)dr["DT1"]).ToShortDateString());
    }
  }

  public class roster_add : roster_common1 {
    protected override void init_page() {
       init_title();
       set_textbox("Bed",Request.QueryString["Bed"]);
       set_textbox("DT",Request.QueryString["DT"]);
       disable_button("Modify");
       if (!may_post()) disable_button("Add");
    }

    protected void OnAdd(Object s, EventArgs e) {
       // DateTime.Parse throws on an empty or unreadable DT box, so nothing is saved then.
       on_add_with_pid(BED_BOOKING_ROSTER_DATA,DateTime.Parse(get_textbox("DT")),CreateInfo());
    }
  }

  public class roster_modify : roster_common1 {
    protected override void init_page() {
       init_title();
       DataRow dr=row;
       if (dr!=null) {
          // On a mismatch the form stays empty and infoid is not set.
          if (!match_pw(Request.QueryString["PW"],dr["PWEdit"])) return;
          set_hidden_value("infoid",((int)dr["ID"]).ToString());
          modify_title_directorytree=dr;
          SetPage(dr);
       }
    }

    protected override void OnModify(object s, EventArgs e) {
       on_modify(get_hidden_value("infoid"),DateTime.Parse(get_textbox("DT")),CreateInfo());
    }
  }

  public class roster_main : roster_common1 {
    protected override void init_page() {
       DataRow dr=row;
       if (dr!=null) {
          if (!match_pw(Request.QueryString["PW"],dr["PWView"])) return;
          main_title_directorytree=dr;
          SetPage(dr);
       }
    }
  }
}
