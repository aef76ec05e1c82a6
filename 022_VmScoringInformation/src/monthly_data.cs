/*
 * Monthly count pages: for the value in the Field textbox, bind_data counts in-range records whose
 * field_id tag equals it, grouped by cut date. Each subclass fills FieldList and sets field_id in
 * its BindData override before calling base, because bind_data reads field_id.
 */
namespace VmScoringInformation
{
  using System;
  using System.Data;
  using System.Xml;
  using System.Collections;
  using System.Collections.Specialized;
  using System.Web.UI;
  using System.Web.UI.WebControls;

  public class monthly_common1:common0
  {		 
	  protected string field_id="";

	  protected override void init_page(){init_page_0(SYS_INFO,"DDate DESC","D_O");}
	  protected void OnFieldListChange(Object sender,EventArgs e){set_list_to_textbox("FieldList","Field");}
	  protected DataTable TableFrame()
	  {
		  DataTable dt=new DataTable();
		  dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
		  dt.Columns.Add(new DataColumn("DDate",System.Type.GetType("System.DateTime")));                                                              
		  dt.Columns.Add(new DataColumn("Number",System.Type.GetType("System.Int32")));
		  return dt;
	  }
      protected override void BindData()
      {                  
	      // dt1 and every record date pass through cut_days, so the range test compares on the
	      // same basis; dt2 is used as posted.
	      DateTime dt1=DateTime.Parse(get_hidden_value("dt1"));
	      dt1=cut_days(dt1);

	      DateTime dt2=DateTime.Parse(get_hidden_value("dt2"));    
 
          DataTable ddt=get_table("select * from "+TableName()+" "+GetWhere());

		  if(ddt!=null)
		  {         
		      DataTable dt3=bind_data(ddt,dt1,dt2);
              DataGrid grid=(DataGrid)FindControl("grid"); 
		      dt3.DefaultView.Sort=get_hidden_value("sort");
		      // Paging is on only when rows exceed one page.
		      grid.AllowPaging=(dt3.Rows.Count>grid.PageSize)?true:false;
              grid.DataSource=dt3;
              HideEdit(grid);
              grid.DataBind();
		  }
      }

	  protected override DataTable bind_data(DataTable dt,DateTime dt1,DateTime dt2)
	  {
              string s=get_textbox("Field");
		      int total=0;
              StringCollection sc=new StringCollection();
              ArrayList al=new ArrayList();
              ArrayList al2=new ArrayList();
              DataTable dt3=TableFrame();
              for(int i=0;i<dt.Rows.Count;i++)
              {
		          XmlDocument doc=get_xml_information(dt.Rows[i]);
		          DateTime d=DateTime.Parse(GetItem(doc,"D_O"));
	              string ss=GetItem(doc,field_id);
	              DateTime d2=cut_days(d);
	              // al keeps distinct cut dates in first-seen order and al2 the parallel counts;
	              // three matches whose dates cut to the same value give one row with Number 3.
	              if(d2>=dt1 && d2<=dt2 && ss==s)
	              {
		              if(!al.Contains(d2))
		              {
			              al.Add(d2);
			              al2.Add(0);
		              }						      

		              int index=al.IndexOf(d2);
		              al2[index]=(int)al2[index]+1;
		              total++;
	              }
              }
		      for(int i=0;i<al.Count;i++)
			  {
				  DataRow row=dt3.NewRow();
				  row["DDate"]=al[i];
				  row["Number"]=al2[i];
				  dt3.Rows.Add(row);
			  }

		      set_label("NM",s);
		      // Range labels use the year-month "y" format.
		      set_label_value("StartDate",dt1.ToString("y"));
		      set_label_value("EndDate",dt2.ToString("y"));
		      set_label_value("Total",total.ToString());
			  return dt3;
	  }
         protected override DateTime get_first_date()
         {
	         return get_first_date(GetWhere(),"D_O");
         }

         protected override void HideEdit(DataGrid grid){}

         protected override string GetWhere()
         {
	         // Only SCI_DATA records; keyword_sql gets an empty keyword here, unlike the overview
	         // and statistics pages.
	         string ss="where (PID="+SCI_DATA+")";
	         string s=keyword_sql("");
	         if(s!="") return ss+" AND"+s;
	         else return ss;
         }
  }

  public class monthly_studytype:monthly_common1
  {
  	  protected override void init_page()
	  {
		  set_info_to_list(SCI_STYP,"FieldList");
          base.init_page();
	  }
      protected override void BindData(){field_id="S_T";base.BindData();}
  }

  public class monthly_nighttech:monthly_common1
  {
  	  protected override void init_page()
	  {
		  set_info_to_list(SCI_NTLS,"FieldList");
          base.init_page();
	  }
      protected override void BindData(){field_id="N_T";base.BindData();}
  }

  public class monthly_scorer:monthly_common1
  {
  	  protected override void init_page()
	  {
		  set_info_to_list(SCI_SCLS,"FieldList");
          base.init_page();
	  }
      protected override void BindData(){field_id="S_R";base.BindData();}
  }
}
