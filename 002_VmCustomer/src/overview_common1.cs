/*
 * Base for the overview grids. BindData selects the records under CTM_DATA, narrowed by the
 * Keyword textbox when it is set. It parses each record's XML, keeps those whose group matches,
 * and copies them into the subclass's TableFrame through SetRow. init_page sets the sort to Name
 * before the first bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
namespace VmCustomer
{
	public class overview_common1 :common0
	{
		protected override void init_page()
		{
			set_info_to_list(CTM_GPLS,"GroupList");
			set_label("BusinessName", get_information(51,"B_N"));
			set_hidden_value("sort","Name");
			BindData();
		}
		protected void OnGroupListChange(Object sender, EventArgs e)
		{
			set_list_to_textbox("GroupList","Group");
			// Returns to the first page, since the filtered set may have fewer pages.
			set_grid_page("grid",0);
			BindData();
		}
		protected virtual DataTable TableFrame()
		{
			return null;
		}
		protected virtual void SetRow(DataRow row, XmlDocument doc, DataTable dt)
		{
			
		}
		protected override void BindData()
		{
			string group=get_textbox("Group");
			DataTable dt=get_table("select * from "+TableName()+" "+GetWhere());
			DataTable frame=TableFrame();
			int i;
			XmlDocument doc;
			DataRow newRow;
			
			for(i=0;i<dt.Rows.Count;i++)
			{
				doc=get_xml_information(dt.Rows[i]);
				// An empty group or "All" keeps every row; "VIP" keeps only records whose G_P is
				// exactly "VIP".
				if(group=="" || group=="All" || group==GetItem(doc,"G_P"))
				{
					newRow=frame.NewRow();
					newRow["ID"]=dt.Rows[i]["ID"];
					SetRow(newRow,doc,dt);
					frame.Rows.Add(newRow);
				}
			}
			DataGrid grid=(DataGrid) FindControl("grid");
			frame.DefaultView.Sort=get_hidden_value("sort");
			grid.DataSource=frame;
			// Column 1 is hidden when modifying is not allowed.
			if(!may_modify())hide_grid_column(grid,1);
			grid.DataBind();
		}
		protected override String GetWhere()
		{
			String where="where (PID="+ CTM_DATA +")";
			String keyword=keyword_sql(get_textbox("Keyword"));
			// An empty keyword leaves only the PID condition.
			if(keyword!="")return where+" AND"+keyword;
			return where;
		}
	}
}
