/*
 * Lists records from the table named by the "P_S" option of DRT_OPTS whose PID equals DRP_DATA,
 * optionally narrowed by the query-string keyword, in a grid. The keyword is passed through the
 * Keyword textbox so that GetWhere, called from BindData, can see it. bind_data maps each source
 * row into the six-column frame built by TableFrame. It takes the name from the row's Title column
 * and four values from the row's XML information.
 */
namespace VmDrivingTest
{
using System;
using System.Xml;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class lookup2 : common0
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
        dt.Columns.Add("Name", Type.GetType("System.String"));
        dt.Columns.Add("Chicane", Type.GetType("System.String"));
        dt.Columns.Add("Straight", Type.GetType("System.String"));
        // Times and the truck count are typed as string columns, so the grid shows whatever text
        // the XML items hold, unconverted.
        dt.Columns.Add("TotalTime", Type.GetType("System.String"));
        dt.Columns.Add("Truck", Type.GetType("System.String"));
        return dt;
    }

    protected override void BindData()
    {
        string tb_name = get_tb_name1(DRT_OPTS,"P_S");
        DataTable dt = get_table("select * from "+tb_name+" "+GetWhere());

        if (dt != null)
        {
            DataTable bind_dt = bind_data(dt);
            if (bind_dt != null)
            {
                DataGrid Grid = (DataGrid)FindControl("grid");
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
            // Name comes from the source row's own Title column, not from the XML information as
            // the other four values do.
            dr["Name"] = dt.Rows[i]["Title"];
            dr["Chicane"] = GetItem(xdoc,"C_E");
            dr["Straight"] = GetItem(xdoc,"S_T");
            dr["TotalTime"] = GetItem(xdoc,"T_T");
            dr["Truck"] = GetItem(xdoc,"T_K");
            bind_dt.Rows.Add(dr);
        }
        return bind_dt;
    }
    
    protected override string GetWhere()
    {
        string basic_where = "where (PID="+DRP_DATA+")";
        string extend_where = keyword_sql(get_textbox("Keyword"));
        
        // When the keyword gives no condition, only the PID filter is used; otherwise the fragment
        // follows " AND" as returned, with no extra space.
        if(extend_where != "")
            return basic_where + " AND" + extend_where;
        else
            return basic_where;
    }
}
}
