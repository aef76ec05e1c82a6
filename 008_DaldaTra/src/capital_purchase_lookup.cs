/*
 * Lists, in a grid, the capital payments whose amount less tax is over 300. GetWhere restricts the
 * query to the payment PID and adds the keyword text. bind_data parses each row's XML and copies
 * the ID, date and title of each qualifying row into the three-column table from TableFrame.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for capital_purchase_lookup.
	/// </summary>
	public class capital_purchase_lookup : DaldaTra.common0 {

        protected override void init_page() {
			// The keyword from the query string is put in the box first, so the first binding is
			// already filtered.
			set_textbox("Keyword", Request.QueryString["keyword"]);
			BindData();
		}

		private DataTable TableFrame() {
			DataTable fdt=new DataTable();
			fdt.Columns.Add("ID", Type.GetType("System.Int32"));
			fdt.Columns.Add("PDate", Type.GetType("System.DateTime"));
			fdt.Columns.Add("ItemTitle", Type.GetType("System.String"));
			return fdt;
		}

		protected override void BindData() {
			DataTable dt= get_table("select * from "+this.TableName()+" "+GetWhere());
			if(dt!=null) {
				DataTable fdt=bind_data(dt);
				if(fdt!=null) {
					DataGrid grid=(DataGrid)FindControl("grid");
					// Paging is on only when the rows exceed one page. With PageSize 10, ten rows
					// give one unpaged grid and eleven give two pages.
					grid.AllowPaging=(fdt.Rows.Count>grid.PageSize);
					grid.DataSource=fdt;
					grid.DataBind();
				}
			}
		}

		private DataTable bind_data(DataTable dt) {
			DataTable fdt=TableFrame();
			for(int i=0; i<dt.Rows.Count; i++) {
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				// Only purchases over 300 after tax are listed. An empty tax counts as 0; other values
				// that are not numbers throw.
				string tax=GetItem(doc, "G_A");
				double amount=Double.Parse(GetItem(doc, "P_A"))-(tax=="" ? 0 : Double.Parse(tax));
				if(amount>300) {
					DataRow dr=fdt.NewRow();
					dr["ID"]=dt.Rows[i]["ID"];
					// D_T is stored as text, and the DateTime column converts it on assignment. A
					// date it cannot read throws here.
					dr["PDate"]=GetItem(doc, "D_T");
					dr["ItemTitle"]=dt.Rows[i]["Title"];
					fdt.Rows.Add(dr);
				}
			}
			return fdt;
		}

		protected override string GetWhere() {
			string sql="where (PID="+BSF_PAYM+")";
			// The capital flag, written by payments_common1.CreateInfo as <C_P>1</C_P>, is added
			// to the search text before keyword_sql builds the condition.
			string keyword=keyword_sql(get_textbox("Keyword")+" <C_P>1</C_P>");
			if(keyword!="") return sql+" AND"+keyword;
			else return sql;
		}
	}
}
