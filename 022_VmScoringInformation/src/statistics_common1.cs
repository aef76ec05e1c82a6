/*
 * Statistics pages count in-range records per distinct value of the field_id tag, in first-seen
 * order; each subclass only sets field_id before the shared BindData runs.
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
  public class statistics_common1:common0
  {		 
	protected string field_id="";

	protected override void init_page(){init_page_0(SYS_INFO,"DField","D_O");}
	protected DataTable TableFrame()
	{
		DataTable dt=new DataTable();
		dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
		dt.Columns.Add(new DataColumn("DField",System.Type.GetType("System.String")));                                                              
		dt.Columns.Add(new DataColumn("Number",System.Type.GetType("System.Int32")));
		return dt;
	}

	protected override DataTable bind_data(DataTable dt,DateTime dt1,DateTime dt2)
	{
	      int total=0;
	      StringCollection sc=new StringCollection();
	      ArrayList al=new ArrayList();
	      DataTable dt3=TableFrame();
	      for(int i=0;i<dt.Rows.Count;i++)
	      {
              XmlDocument doc=get_xml_information(dt.Rows[i]);

			  DateTime d=DateTime.Parse(GetItem(doc,"D_O"));

              if(d>=dt1 && d<=dt2)
              {
	              string s=GetItem(doc,field_id);
				  // An empty value becomes a single space, so records without an entry still form
				  // one visible group.
				  if(s=="") s=" ";
	              // sc holds distinct values and al the parallel counts; values A, B, A give rows
	              // A=2 and B=1 with total 3.
	              if(!sc.Contains(s))
	              {
		              sc.Add(s);
		              al.Add(1);
	              }
	              else
	              {
		              int index=sc.IndexOf(s);
		              al[index]=(int)al[index]+1;
	              }
	              total++;
              }
	      }

	      for(int i=0;i<sc.Count;i++)
		  {
			  DataRow row=dt3.NewRow();
			  row["DField"]=sc[i];
			  row["Number"]=al[i];
			  dt3.Rows.Add(row);
		  }
        
	      set_label("StartDate",dt1.ToString("d"));
	      set_label("EndDate",dt2.ToString("d"));
	      set_label("Total",total.ToString());
		  return dt3;
	}
         protected override DateTime get_first_date()
         {
	         return get_first_date(GetWhere(),"D_O");
         }

         protected override void HideEdit(DataGrid grid){}

         protected override string GetWhere()
         {
	         string ss="where (PID="+SCI_DATA+")";
	         // Unlike the monthly pages, the Keyword textbox is passed to keyword_sql.
	         string s=keyword_sql(get_textbox("Keyword"));
	         if(s!="") return ss+" AND"+s;
	         else return ss;
         }
    }

    public class statistics_studytype:statistics_common1
    {
         protected override void BindData(){field_id="S_T";base.BindData();}
    }

    public class statistics_nighttech:statistics_common1
    {
         protected override void BindData(){field_id="N_T";base.BindData();}
    }

    public class statistics_scorer:statistics_common1
    {
         protected override void BindData(){field_id="S_R";base.BindData();}
    }
}
