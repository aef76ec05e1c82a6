/*
 * Staff search page: init_page copies the keyword query parameter into the Keyword textbox and
 * binds the grid. BindData reads the rows of the table named by the S_T option that have PID
 * HRS_DATA, filtered by basic_sql and by hrs_sql2 on the keyword. bind_data then reduces each row
 * to its ID, staff id (H_R_S) and full name.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;



namespace VmStationeryManagement
{
  public class lookup : common0
  {
	protected override void init_page(){
              this.set_textbox("Keyword",Request.QueryString["keyword"]);
                  BindData();
	}

    private DataTable TableFrame()
    {
            DataTable dt=new DataTable();
            dt.Columns.Add(new DataColumn("ID",System.Type.GetType("System.Int32")));
            dt.Columns.Add(new DataColumn("StaffID",System.Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Name",System.Type.GetType("System.String")));
	  return dt;
    }


        protected override void BindData()
        {
            string table_name=this.get_tb_name1(STA_OPTS,"S_T");
            DataTable dt=get_table("select * from "+table_name+" "+GetWhere());
            // A null table leaves the grid unbound.
            if(dt!=null){
		    DataTable new_table=bind_data(dt);
              if(new_table!=null){
		      DataGrid grid=(DataGrid)this.FindControl("grid");
                      // Paging turns on only when rows exceed one page: with PageSize 10, 10 rows
                      // show unpaged and 11 rows are paged.
                      grid.AllowPaging=new_table.Rows.Count>grid.PageSize;
                      grid.DataSource=new_table;
                      grid.DataBind();
                    }
                }
	}

    private DataTable bind_data(DataTable dt)
    {
            DataTable new_table=TableFrame();
            for(int i=0; i<dt.Rows.Count;i++){
		      XmlDocument doc=this.get_xml_information(dt.Rows[i]);
		      DataRow row=new_table.NewRow();
		      row["ID"]=dt.Rows[i]["ID"];
                row["StaffID"]=GetItem(doc,"H_R_S");
                row["Name"]=GetItem(doc,"G_N")+" "+GetItem(doc,"S_N");
		      new_table.Rows.Add(row);
		}
		return new_table;
    }

      protected override string GetWhere()
      {
            string s;

            s="where (PID="+HRS_DATA+") AND "+this.basic_sql();
            s+=" AND "+this.hrs_sql2(this.get_textbox("Keyword"));
             return s;
      }

  }
}
