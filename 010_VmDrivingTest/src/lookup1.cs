/*
 * Shows a grid of records from the table named by the "P_T" option of DRT_OPTS, limited to PID
 * equal to PIC_DATA and, when one is given, to a keyword from the query string. init_page copies
 * the keyword into the Keyword textbox before calling BindData, because GetWhere reads it back
 * from there. Each source row's XML information supplies the P_I_C item, and its G_N and S_N items
 * are joined with a space into Name.
 */
namespace VmDrivingTest
{
using System;
using System.Xml;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class lookup1 : common0
{
    protected override void init_page()
    {
        set_textbox("Keyword", Request.QueryString["keyword"]);
        BindData();
    }

    private DataTable TableFrame()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("ID", Type.GetType("System.Int32"));
        dt.Columns.Add("PatientID", Type.GetType("System.String"));
        dt.Columns.Add("Name", Type.GetType("System.String"));
        return dt;
    }

    protected override void BindData()
    {
        string tb_name = get_tb_name1(DRT_OPTS,"P_T");
        DataTable dt = get_table("select * from "+tb_name+" "+GetWhere());

        if (dt != null)
        {
            DataTable bind_dt = bind_data(dt);
            if (bind_dt != null)
            {
                DataGrid Grid = (DataGrid)FindControl("grid");
                // Paging is switched on only when the rows exceed one page: with PageSize 10, ten
                // rows show without a pager and eleven turn it on.
                Grid.AllowPaging = bind_dt.Rows.Count > Grid.PageSize;
                Grid.DataSource = bind_dt;
                Grid.DataBind();
            }
        }
    }
    
    private DataTable bind_data(DataTable dt)
    {
        DataTable bind_dt = TableFrame();
        for (int i = 0; i < dt.Rows.Count; ++i)
        {
            XmlDocument xdoc = get_xml_information(dt.Rows[i]);
            DataRow dr = bind_dt.NewRow();
            dr["ID"] = dt.Rows[i]["ID"];
            dr["PatientID"] = GetItem(xdoc,"P_I_C");
            dr["Name"] = GetItem(xdoc,"G_N") + " " + GetItem(xdoc,"S_N");
            bind_dt.Rows.Add(dr);
        }
        return bind_dt;
    }

    protected override string GetWhere()
    {
        string basic_where = "where (PID="+PIC_DATA+")";
        string extend_where = keyword_sql(get_textbox("Keyword"));
        
        // The keyword fragment is appended straight after " AND" with no space added here, and it
        // is dropped entirely when keyword_sql returns an empty string.
        if(extend_where != "")
            return basic_where + " AND" + extend_where;
        else
            return basic_where;
    }
}
}
