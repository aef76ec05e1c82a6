/*
 * Shared form logic for stationery put-in and take-out records. common1 packs the form into an XML
 * root of short-tagged items (CreateInfo), writes them back (SetPage), and fills the staff fields
 * from a staff record on lookup. The put_in and take_out families each have a main, add and modify
 * page with identical init code. They differ only in the PID constant passed to on_add_with_pid:
 * STA_PTIN or STA_TOUT. The main and modify pages first check the query-string password against
 * the row and leave the page unfilled on a mismatch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Xml;
using System.IO;
using IXRANEX;

namespace VmStationeryManagement
{
 public class common1 : VmStationeryManagement.common0
 {
	 /// <summary>
	 /// The tags are D_T date, S_T staff name, I_T item, N_M quantity, O_I other info and H_R_S
	 /// linked staff id. The date comes from the three DA dropdowns as a long date string. The
	 /// report pages read it back with DateTime.Parse, so it has to parse in the server culture.
	 /// </summary>
	 protected override string CreateInfo()
	 {
		XmlDocument Xdoc=new XmlDocument();
		string ss="<root></root>"; 
		Xdoc.Load(new StringReader(ss));       

            AddItem(Xdoc,"D_T",this.get_date("DA3","DA2","DA1").ToLongDateString());
            AddItem(Xdoc,"S_T",this.get_textbox("Staff"));
            AddItem(Xdoc,"I_T",this.get_textbox("Item"));
            AddItem(Xdoc,"N_M",this.get_textbox("Num"));
            AddItem(Xdoc,"O_I",this.get_textbox("OtherInfo"));
            AddItem(Xdoc,"H_R_S",this.get_hidden_value("sf_id1"));
		
		StringWriter sw=new StringWriter();
		Xdoc.Save(sw);
		return sw.ToString();
	}

	/// <summary>
	/// Restores every tag except D_T, since callers set the date themselves: main into the DT
	/// textbox, modify into the DA dropdowns.
	/// </summary>
	protected void SetPage(XmlDocument doc)
	{
            this.set_textbox("Staff",GetItem(doc,"S_T"));
            this.set_textbox("Item",GetItem(doc,"I_T"));
            this.set_textbox("Num",GetItem(doc,"N_M"));
            this.set_textbox("OtherInfo",GetItem(doc,"O_I"));
            this.set_hidden_value("sf_id1",GetItem(doc,"H_R_S"));
	}

	protected void OnItemListChange(System.Object sender, EventArgs e){
            this.set_list_to_textbox("ItemList","Item");
	}
    protected void OnStaffListChange(System.Object sender, EventArgs e){
            this.set_list_to_textbox("StaffList","Staff");
	}

	protected void OnGo2(object s, EventArgs e)
	{
            // The staff table name comes from the S_T option; an empty value falls back to
            // TableName(), otherwise the name is wrapped in brackets for SQL. The row is then
            // matched among HRS_DATA records on H_R_S against the StaffID1 textbox.
            string tb_nm=this.get_tb_name0(STA_OPTS,"S_T");
            if(tb_nm=="")tb_nm=this.TableName();else tb_nm="["+tb_nm+"]";
            DataRow row=this.get_row(tb_nm,HRS_DATA,"H_R_S",this.get_textbox("StaffID1"));
		if(row!=null){
                  XmlDocument doc=this.get_xml_information(row);
                  this.set_hidden_value("sf_id1",GetItem(doc,"H_R_S"));
                  this.set_textbox("staff",GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
		}
		else{
                  // No match clears both the link and the shown name, so neither keeps a value
                  // from an earlier lookup.
                  this.set_hidden_value("sf_id1","");
                  this.set_textbox("Staff","");
		}
		
            // While a staff id is linked, the name textbox and list are locked, so the name stays
            // the one from the staff record. With no link, the user may type a name or pick one.
            if(this.get_hidden_value("sf_id1")==""){
                     this.enable_textbox("Staff");
                     this.enable_dropdownlist("StaffList");}
            else{
                     this.disable_textbox("Staff");
                     this.disable_dropdownlist("StaffList");}
		
	}

	protected void OnLookup(object s, EventArgs e)
	{
		DataRow row=null;
                string tb_name0=this.get_tb_name0(STA_OPTS,"S_T");
                // Looks the row up by the linked id in sf_id1, then replaces sf_id1 with the row's
                // integer ID column and caches the full name (G_N, a space, S_N) in sf_nm1.
                row=this.get_row(tb_name0,this.get_hidden_value("sf_id1"));
		if(row!=null){
                  XmlDocument doc=this.get_xml_information(row);
                  this.set_hidden_value("sf_id1",((int) row["ID"]).ToString());
                  this.set_hidden_value("sf_nm1",GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
                  this.set_textbox("Staff",GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
		}
		else{
                  this.set_hidden_value("sf_id1","");
                  this.set_textbox("Staff","");
		}
		
	}


}

 public class put_in_common1 : common1
 {
    protected void OnAdd(object s, EventArgs e){
         // MessageNum(100) is true when Lp0 passes or within_limit(100) holds. When it is false,
         // the max message is shown and nothing is added.
         if(!MessageNum(100))this.show_hidden_value_on_lable("max","Msg");
                  else
     	this.on_add_with_pid(STA_PTIN,CreateInfo());
    }
 }

 public class put_in_main : VmStationeryManagement.put_in_common1
 {
	protected override void init_page(){
		DataRow row=this.row;
		if(row!=null){
                  // Returns early on a wrong view password, leaving the form empty.
                  if(!this.match_pw(Request.QueryString["PW"],row["PWView"]))return;
                  this.main_title_directorytree=row;
				
                  XmlDocument doc=this.get_xml_information(row);
                  this.set_textbox("DT",GetItem(doc,"D_T"));
		 
                  SetPage(doc);
		}
	}
 }

 public class put_in_add : VmStationeryManagement.put_in_common1
 {
	protected override void init_page(){
            this.init_title();


            // Add pages start with today's date, the Modify button disabled and a quantity of 0.
            this.set_date_dropdownlist("DA3","DA2","DA1",15);
            this.set_current_date("DA3","DA2","DA1");
            this.disable_button("Modify");	 
            this.set_info_to_list(STA_ITLS,"ItemList");	   
            this.set_info_to_list(STA_STLS,"StaffList"); 
            this.set_textbox("Num","0");
	}
 }

 public class put_in_modify : VmStationeryManagement.put_in_common1
 {
	protected override void init_page(){
            this.init_title();


               this.set_date_dropdownlist("DA3","DA2","DA1",15);
                this.set_info_to_list(STA_ITLS,"ItemList");	   
                this.set_info_to_list(STA_STLS,"StaffList"); 

            DataRow row=this.row;
            if(row!=null){
                   // Modify requires the edit password (PWEdit), not the view password (PWView)
                   // used by main.
                   if(!this.match_pw(Request.QueryString["PW"],row["PWEdit"]))return;
                   this.modify_title_directorytree=row;
				
                   XmlDocument doc=this.get_xml_information(row);
                   this.set_date("DA3","DA2","DA1",this.GetItem(doc,"D_T"));
                            SetPage(doc);
                   this.infoid=row;
                }
	}

	/// <summary>
	/// Applies the same lock rule as the end of OnGo2.
	/// </summary>
	protected void DisableEnable(){
             if(this.get_hidden_value("sf_id1")==""){
                     this.enable_textbox("Staff");
                     this.enable_dropdownlist("StaffList");}
             else{
                     this.disable_textbox("Staff");
                     this.disable_dropdownlist("StaffList");}

	}
 }

//-----------------------------------------------------------------------------------------------------
 public class take_out_common1 : VmStationeryManagement.common1
 {
    /// <summary>
    /// Same as put_in_common1.OnAdd, but the record is stored under STA_TOUT.
    /// </summary>
    protected void OnAdd(object s, EventArgs e){
         if(!MessageNum(100))this.show_hidden_value_on_lable("max","Msg");
                  else
     	this.on_add_with_pid(STA_TOUT,CreateInfo());
    }
 }

 public class take_out_main : VmStationeryManagement.take_out_common1
 {
	protected override void init_page(){
		DataRow row=this.row;
		if(row!=null){
                  if(!this.match_pw(Request.QueryString["PW"],row["PWView"]))return;
                  this.main_title_directorytree=row;
				
                  XmlDocument doc=this.get_xml_information(row);
                  this.set_textbox("DT",GetItem(doc,"D_T"));
		 
                  SetPage(doc);
		}
	}
 }

 public class take_out_add : VmStationeryManagement.take_out_common1
 {
	protected override void init_page(){
            this.init_title();

            this.set_date_dropdownlist("DA3","DA2","DA1",15);
            this.set_current_date("DA3","DA2","DA1");
            this.disable_button("Modify");	 
            this.set_info_to_list(STA_ITLS,"ItemList");	   
            this.set_info_to_list(STA_STLS,"StaffList"); 
            this.set_textbox("Num","0");
	}
 }

 public class take_out_modify : VmStationeryManagement.take_out_common1
 {
	protected override void init_page(){
            this.init_title();

           this.set_date_dropdownlist("DA3","DA2","DA1",15);
           this.set_info_to_list(STA_ITLS,"ItemList");	   
           this.set_info_to_list(STA_STLS,"StaffList"); 

            DataRow row=this.row;
            if(row!=null){
                   if(!this.match_pw(Request.QueryString["PW"],row["PWEdit"]))return;
                   this.modify_title_directorytree=row;
				
                   XmlDocument doc=this.get_xml_information(row);
                   this.set_date("DA3","DA2","DA1",this.GetItem(doc,"D_T"));
                            SetPage(doc);
                   this.infoid=row;
                }
	}
 }
}
