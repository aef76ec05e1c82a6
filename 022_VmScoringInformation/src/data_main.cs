/*
 * Pages for one scoring record. data_common1 links the patient, night tech and scorer fields to
 * rows in other tables, writes the form to XML in CreateInfo and reads it back in SetPage_main.
 * Each link keeps lk_idN (linked row ID), lk_nmN (name shown when linked) and an id copied from
 * the linked record (pt_id, sf_id1, sf_id2). A link counts only while lk_idN is set and the
 * textbox still equals lk_nmN. data_main and limited1 show a record, data_add prepares a new one
 * and data_modify loads one for editing.
 */
namespace VmScoringInformation
{
  using System; 
  using System.Data; 
  using System.Xml; 
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;

  public class data_common1:common0
  {	 
	  protected void DisableEnable()
	  {
	  }

	  /// <summary>
	  /// Looks up the row whose ID is in lk_id1, in the table named by the P_T option. On a hit it
	  /// fills the name from G_N and S_N, stores P_I_C in pt_id and locks the textbox. On a miss it
	  /// clears all four fields, so no partial link remains.
	  /// </summary>
	  protected void OnGo1(Object s, EventArgs e)
	  {
		  DataRow row=null;
		  string tb=get_tb_name0(SCI_OPTS,"P_T");
		  row=get_row(tb,get_hidden_value("lk_id1"));
		  if(row!=null) 
		  {
			  XmlDocument doc=get_xml_information(row);
			  set_textbox("PatientName",  GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  set_hidden_value("pt_id",GetItem(doc,"P_I_C"));
			  set_hidden_value("lk_id1",((int)row["ID"]).ToString());
			  // lk_nm1 gets the same string as the textbox, so the link test passes until the user
			  // edits the name.
			  set_hidden_value("lk_nm1", GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  disable_textbox("PatientName");
		  }
		  else
		  {
			  set_textbox("PatientName","");
			  set_hidden_value("lk_id1","");
			  set_hidden_value("lk_nm1","");
			  set_hidden_value("pt_id","");
		  }
	  }

	  /// <summary>
	  /// Same flow as OnGo1, against the S_T option table. The staff record's H_R_S goes into
	  /// sf_id1, and both the textbox and its dropdown are locked.
	  /// </summary>
	  protected void OnGo2(Object s, EventArgs e)
	  {
		  DataRow row=null;
		  string tb=get_tb_name0(SCI_OPTS,"S_T");
		  row=get_row(tb,get_hidden_value("lk_id2"));
		  if(row!=null) 
		  {
			  XmlDocument doc=get_xml_information(row);
			  set_textbox("NightTech",  GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  set_hidden_value("sf_id1",GetItem(doc,"H_R_S"));
			  set_hidden_value("lk_id2",((int)row["ID"]).ToString());
			  set_hidden_value("lk_nm2", GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  disable_textbox("NightTech");
			  disable_dropdownlist("NightTechList");
		  }
		  else
		  {
			  set_textbox("NightTech","");
			  set_hidden_value("lk_id2","");
			  set_hidden_value("lk_nm2","");
			  set_hidden_value("sf_id1","");
		  }
	  }

	  /// <summary>
	  /// Same as OnGo2 for the scorer, storing H_R_S in sf_id2.
	  /// </summary>
	  protected void OnGo3(Object s, EventArgs e)
	  {
		  DataRow row=null;
		  string tb=get_tb_name0(SCI_OPTS,"S_T");
		  row=get_row(tb,get_hidden_value("lk_id3"));
		  if(row!=null) 
		  {
			  XmlDocument doc=get_xml_information(row);
			  set_textbox("Scorer",  GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  set_hidden_value("sf_id2",GetItem(doc,"H_R_S"));
			  set_hidden_value("lk_id3",((int)row["ID"]).ToString());
			  set_hidden_value("lk_nm3", GetItem(doc,"G_N")+" "+GetItem(doc,"S_N"));
			  disable_textbox("Scorer");
			  disable_dropdownlist("ScorerList");
		  }
		  else
		  {
			  set_textbox("Scorer","");
			  set_hidden_value("lk_id3","");
			  set_hidden_value("lk_nm3","");
			  set_hidden_value("sf_id2","");
		  }
	  }

	  /// <summary>
	  /// Breaks the patient link by clearing the name, both link fields and pt_id, then unlocks the
	  /// textbox for free entry.
	  /// </summary>
	  protected void OnClear1(Object s, EventArgs e)
	  {
		  set_textbox("PatientName","");
		  set_hidden_value("lk_id1","");
		  set_hidden_value("lk_nm1","");
		  set_hidden_value("pt_id","");
		  enable_textbox("PatientName");

	  }

	  /// <summary>
	  /// Like OnClear1, also re-enabling the dropdown that OnGo2 disabled.
	  /// </summary>
	  protected void OnClear2(Object s, EventArgs e)
	  {
		  set_textbox("NightTech","");
		  set_hidden_value("lk_id2","");
		  set_hidden_value("lk_nm2","");
		  set_hidden_value("sf_id1","");
		  enable_textbox("NightTech");
		  enable_dropdownlist("NightTechList");
	  }

	  protected void OnClear3(Object s, EventArgs e)
	  {
		  set_textbox("Scorer","");
		  set_hidden_value("lk_id3","");
		  set_hidden_value("lk_nm3","");
		  set_hidden_value("sf_id2","");
		  enable_textbox("Scorer");
		  enable_dropdownlist("ScorerList");
	  }

	  /// <summary>
	  /// Opens the linked patient only while the link is intact; editing the name after linking
	  /// makes lk_nm1 differ, which redirects to noinfo.htm.
	  /// </summary>
	  protected void OnPatientDetail(Object s, EventArgs e)
	  {
		  if(get_hidden_value("lk_id1")!="" && get_hidden_value("lk_nm1")==get_textbox("PatientName"))
		  {
			  string tb=get_tb_name0(SCI_OPTS,"P_T");
			  open_information_with_tb_pid_id(tb,PIC_DATA,get_hidden_value("lk_id1"));
		  }
		  else Response.Redirect("../../common/noinfo.htm");
	  }

	  protected void OnStaff1Detail(Object s, EventArgs e)
	  {
		  if(get_hidden_value("lk_id2")!="" && get_hidden_value("lk_nm2")==get_textbox("NightTech"))
		  {
			  string tb=get_tb_name0(SCI_OPTS,"S_T");
			  open_information_with_tb_pid_id(tb,HRS_DATA,get_hidden_value("lk_id2"));
		  }
		  else Response.Redirect("../../common/noinfo.htm");
	  }

	  protected void OnStaff2Detail(Object s, EventArgs e)
	  {
		  if(get_hidden_value("lk_id3")!="" && get_hidden_value("lk_nm3")==get_textbox("Scorer"))
		  {
			  string tb=get_tb_name0(SCI_OPTS,"S_T");
			  open_information_with_tb_pid_id(tb,HRS_DATA,get_hidden_value("lk_id3"));
		  }
		  else Response.Redirect("../../common/noinfo.htm");
	  }

	  protected void OnRoomBedListChange(Object sender,EventArgs e){set_list_to_textbox("RoomBedList","RoomBed");}

	  protected void OnStudyTypeListChange(Object sender,EventArgs e){set_list_to_textbox("StudyTypeList","StudyType");}
	  protected void OnNightTechListChange(Object sender,EventArgs e){set_list_to_textbox("NightTechList","NightTech");}
	  protected void OnScorerListChange(Object sender,EventArgs e){set_list_to_textbox("ScorerList","Scorer");}

	  /// <summary>
	  /// SetPage_main and the overview, monthly and statistics pages read these same tags, so a
	  /// renamed tag must change there too.
	  /// </summary>
	  protected override void CreateInfo(XmlDocument doc)
	  {
		  // D_O is stored as a long date string, which the list pages parse back with
		  // DateTime.Parse.
		  AddItem(doc,"D_O",get_date("DA3","DA2","DA1").ToLongDateString());
		  AddItem(doc,"P_N",get_textbox("PatientName"));
		  AddItem(doc,"R_M",get_textbox("RoomBed"));
		  AddItem(doc,"S_T",get_textbox("StudyType"));
		  AddItem(doc,"N_T",get_textbox("NightTech"));
		  AddItem(doc,"S_R",get_textbox("Scorer"));
		  AddItem(doc,"A_Q",get_textbox("AQNO"));
		  AddItem(doc,"D_V",get_textbox("DVD"));
		  AddItem(doc,"R_1",get_textbox("ReportLink1"));
		  AddItem(doc,"R_2",get_textbox("ReportLink2"));
		  AddItem(doc,"R_3",get_textbox("ReportLink3"));
		  AddItem(doc,"R_4",get_textbox("ReportLink4"));
		  AddItem(doc,"R_5",get_textbox("ReportLink5"));
		  AddItem(doc,"O_I",get_textbox("OtherInfo"));
		  AddItem(doc,"P_I_C",get_hidden_value("pt_id"));
		  AddItem(doc,"H_R_S",get_hidden_value("sf_id1"));
		  AddItem(doc,"H_R_S_2",get_hidden_value("sf_id2"));

		  TextBox tb=(TextBox)FindControl("Scorer");
		  TextBox tb2=(TextBox)FindControl("DVD");
		  CheckBox cb=(CheckBox)FindControl("ScorerCheck");
		  CheckBox cb2=(CheckBox)FindControl("DVDCheck");
		  // An empty Scorer gives Unscored whatever the checkbox says. A scorer with ScorerCheck
		  // unticked gives In progress, and with it ticked gives Scored.
		  if(tb.Text.Length==0) AddItem(doc,"S_C","Unscored");
		  else if(tb.Text.Length!=0 &&  cb.Checked==false) AddItem(doc,"S_C","In progress");
		  else AddItem(doc,"S_C","Scored");

		  // Same pattern on DVD: empty gives Not backed up, filled but unticked gives Not Checked,
		  // filled and ticked gives Checked.
		  if(tb2.Text.Length==0)                             AddItem(doc,"D_C","Not backed up");
		  else if(tb2.Text.Length!=0 && cb2.Checked==false)  AddItem(doc,"D_C","Not Checked");
		  else                                               AddItem(doc,"D_C","Checked");

		  // A link ID is saved only while its link is intact, so a retyped name is stored as free
		  // text with an empty I_D value.
		  if(get_hidden_value("lk_id1")!="" && get_hidden_value("lk_nm1")==get_textbox("PatientName")) AddItem(doc,"I_D_1",get_hidden_value("lk_id1"));
		  else AddItem(doc,"I_D_1","");
		  if(get_hidden_value("lk_id2")!="" && get_hidden_value("lk_nm2")==get_textbox("NightTech")) AddItem(doc,"I_D_2",get_hidden_value("lk_id2"));
		  else AddItem(doc,"I_D_2","");
		  if(get_hidden_value("lk_id3")!="" && get_hidden_value("lk_nm3")==get_textbox("Scorer")) AddItem(doc,"I_D_3",get_hidden_value("lk_id3"));
		  else AddItem(doc,"I_D_3","");
	  }
	  /// <summary>
	  /// Locks every field whose link ID came back non-empty, matching the state OnGo1 to OnGo3
	  /// leave.
	  /// </summary>
	  protected void SetPage(XmlDocument doc)
	  {
		  SetPage_main(doc);
		  if(get_hidden_value("lk_id1")!="")
		  {
			  disable_textbox("PatientName");
		  }
  
		  if(get_hidden_value("lk_id2")!="")
		  {
			  disable_textbox("NightTech");
			  disable_dropdownlist("NightTechList");
		  }

		  if(get_hidden_value("lk_id3")!="")
		  {
			  disable_textbox("Scorer");
			  disable_dropdownlist("ScorerList");
		  }
	  }

	  protected void SetPage_main(XmlDocument doc)
	  {
		  set_textbox("PatientName",GetItem(doc,"P_N"));
		  set_textbox("RoomBed",GetItem(doc,"R_M"));
		  set_textbox("StudyType",GetItem(doc,"S_T"));
		  set_textbox("NightTech",GetItem(doc,"N_T"));
		  set_textbox("Scorer",GetItem(doc,"S_R"));
		  set_textbox("AQNO",GetItem(doc,"A_Q"));
		  set_textbox("DVD",GetItem(doc,"D_V"));
		  set_textbox("ReportLink1",GetItem(doc,"R_1"));
		  set_textbox("ReportLink2",GetItem(doc,"R_2"));
		  set_textbox("ReportLink3",GetItem(doc,"R_3"));
		  set_textbox("ReportLink4",GetItem(doc,"R_4"));
		  set_textbox("ReportLink5",GetItem(doc,"R_5"));
		  set_textbox("OtherInfo",GetItem(doc,"O_I"));

		  set_hidden_value("pt_id",GetItem(doc,"P_I_C"));
		  set_hidden_value("sf_id1",GetItem(doc,"H_R_S"));
		  set_hidden_value("sf_id2",GetItem(doc,"H_R_S_2"));
		  set_hidden_value("lk_id1",GetItem(doc,"I_D_1"));
		  set_hidden_value("lk_id2",GetItem(doc,"I_D_2"));
		  set_hidden_value("lk_id3",GetItem(doc,"I_D_3"));
		  // lk_nmN is restored from the stored name, so a loaded link passes the textbox
		  // comparison until edited.
		  set_hidden_value("lk_nm1",GetItem(doc,"P_N"));
		  set_hidden_value("lk_nm2",GetItem(doc,"N_T"));
		  set_hidden_value("lk_nm3",GetItem(doc,"S_R"));
		  string Scored=GetItem(doc,"S_C");
		  string Checked=GetItem(doc,"D_C");
		  string Scorer=GetItem(doc,"S_R");
		  CheckBox ScorerCheckBox=(CheckBox)FindControl("ScorerCheck");
		  CheckBox DVDCheckBox=(CheckBox)FindControl("DVDCheck");
		  // ScorerCheck is ticked when a scorer exists and the status is not In progress. DVDCheck
		  // is ticked only for Checked.
		  if(Scorer.Length==0 ||Scored=="In progress") ScorerCheckBox.Checked=false;
		  else ScorerCheckBox.Checked=true;
		  if(Checked=="Checked") DVDCheckBox.Checked=true;
		  else DVDCheckBox.Checked=false;
	  }

	  /// <summary>
	  /// MessageNum(100) passes when Lp0 succeeds or within_limit(100) does; otherwise the max
	  /// message is shown and nothing is saved. Each copied id is cleared when its name no longer
	  /// matches, so a retyped name never carries another record's id.
	  /// </summary>
	  protected void OnAdd(Object s, EventArgs e)
	  {           
		  if(!MessageNum(100)) show_hidden_value_on_lable("max","Msg");
		  else
		  {
			  if(get_textbox("PatientName")!=get_hidden_value("lk_nm1")) set_hidden_value("pt_id","");
			  if(get_textbox("NightTech")!=get_hidden_value("lk_nm2")) set_hidden_value("sf_id1","");
			  if(get_textbox("Scorer")!=get_hidden_value("lk_nm3")) set_hidden_value("sf_id2","");
			  on_add_with_pid(SCI_DATA,CreateInfo());
		  }
	  }

  }

  public class data_main:data_common1
  {	 
      /// <summary>
      /// A TB query value sends the request to limited1.aspx with the same TB and ID. Otherwise the
      /// page's own row is shown once match_pw accepts PW against PWView.
      /// </summary>
      protected override void init_page()
	  {  
		  string tb=Request.QueryString["TB"];
		  string id=Request.QueryString["ID"];
		  if(tb!=null)
		  {
			  Response.Redirect("limited1.aspx?TB="+tb+"&ID="+id);
		  }
		  else
		  {
			  DataRow row=this.row;
			  if(row!=null)
			  {
				  if(!match_pw(Request.QueryString["PW"],row["PWView"])) return;
				  main_title_directorytree=row;			   
				  XmlDocument doc=get_xml_information(row);

				  set_textbox("DOS",GetItem(doc,"D_O"));

				  SetPage_main(doc);
			  }
		  }
      }

	  public void OnReport1(Object s, EventArgs e){document_link(get_textbox("ReportLink1"));}
	  public void OnReport2(Object s, EventArgs e){document_link(get_textbox("ReportLink2"));}
	  public void OnReport3(Object s, EventArgs e){document_link(get_textbox("ReportLink3"));}
	  public void OnReport4(Object s, EventArgs e){document_link(get_textbox("ReportLink4"));}
	  public void OnReport5(Object s, EventArgs e){document_link(get_textbox("ReportLink5"));}

  }

  public class data_add:data_common1
  {	 
      /// <summary>
      /// Modify is disabled on this page, and Add is also disabled when may_post() returns false.
      /// </summary>
      protected override void init_page()
	  {
		  init_title();
		  set_info_to_list(SCI_STYP,"StudyTypeList");
		  set_info_to_list(SCI_NTLS,"NightTechList");
		  set_info_to_list(SCI_SCLS,"ScorerList");
		  set_info_to_list(SCI_BDLS,"RoomBedList");
		  set_date_dropdownlist("DA3","DA2","DA1",15);
		  set_current_date("DA3","DA2","DA1");

		  disable_button("Modify");
		  if(!may_post()) disable_button("Add");
	  }

  }

  public class data_modify:data_common1
  {	 
      /// <summary>
      /// Checks PW against PWEdit, and sets the date dropdowns from the stored D_O; a failed check
      /// returns before DisableEnable.
      /// </summary>
      protected override void init_page()
	  {
		  init_title();
		  set_date_dropdownlist("DA3","DA2","DA1",15);
		  set_info_to_list(SCI_STYP,"StudyTypeList");
		  set_info_to_list(SCI_NTLS,"NightTechList");
		  set_info_to_list(SCI_SCLS,"ScorerList");
		  set_info_to_list(SCI_BDLS,"RoomBedList");

		  DataRow row=this.row;
		  if(row!=null)
		  {
			  if(!match_pw(Request.QueryString["PW"],row["PWEdit"])) return;
			  modify_title_directorytree=row;			   
			  infoid=row;
			  XmlDocument doc=get_xml_information(row);
			  set_date("DA3","DA2","DA1",GetItem(doc,"D_O"));
			  SetPage(doc);
		  }
		  DisableEnable();
      }
  }


  public class limited1:data_common1
  {	 
      /// <summary>
      /// Loads from the table named by TB only when permission grants Limited1; Dept shows the
      /// table name or the refusal. Without TB, nothing is loaded.
      /// </summary>
      protected override void init_page()
	  {  
		  string tb=Request.QueryString["TB"];
		  string id=Request.QueryString["ID"];
		  if(tb!=null)
		  {
			  if(!permission(tb,"Limited1"))
			      set_label("Dept","No 'Limited 1' permission to access.");
			  else
			  {
				  set_label("Dept",tb);			  
				  DataRow row=get_row(tb,id);
				  if(row!=null)
				  {
					  if(!match_pw(Request.QueryString["PW"],row["PWView"])) return;
					  main_title_directorytree=row;			   
					  XmlDocument doc=get_xml_information(row);

					  set_textbox("DOS",GetItem(doc,"D_O"));

					  SetPage_main(doc);
				  }
			  }
		  }
      }

	  public void OnReport1(Object s, EventArgs e){document_link(get_textbox("ReportLink1"));}
	  public void OnReport2(Object s, EventArgs e){document_link(get_textbox("ReportLink2"));}
	  public void OnReport3(Object s, EventArgs e){document_link(get_textbox("ReportLink3"));}
	  public void OnReport4(Object s, EventArgs e){document_link(get_textbox("ReportLink4"));}
	  public void OnReport5(Object s, EventArgs e){document_link(get_textbox("ReportLink5"));}

  }
}
