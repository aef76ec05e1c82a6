/*
 * Shared cart handling for the purchase pages. The cart lives only in the grid named grid.
 * BindData renumbers the rows, binds them and writes the SubTotal sum to Total, while GetTable
 * rebuilds a DataTable by parsing the rendered cells, so every edit is GetTable, change, BindData.
 * Supplier lookup keeps the chosen id in the spl_id hidden field, which also decides whether the
 * name box is editable.
 */
namespace VmPurchase
{
	using System;
	using System.Data ;
	using System.Web.UI ;
	using System.Web.UI.WebControls ;
	using System.Xml ;

	public class data_common1 : common0
	{
		protected void NewCartTable()
		{
			DataTable dt=new DataTable();

			dt.Columns.Add("AutoID",System.Type.GetType("System.Int32")) ;
			dt.Columns.Add("Supplier",System.Type.GetType("System.String")) ;
			dt.Columns.Add("Item",System.Type.GetType("System.String")) ;
			dt.Columns.Add("Quantity",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("Price",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("SubTotal",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("Barcode",System.Type.GetType("System.String")) ;
			dt.Columns.Add("SupplierID",System.Type.GetType("System.String")) ;

			BindData(dt);
		}

		protected void new_transaction_id()
		{
			System.DateTime now=System.DateTime.Now;
			// Packs local time as yyyyMMddHHmmss digits by shifting each field by a power of ten,
			// e.g. month 3 adds 300000000 and minute 7 adds 700.
			long t=10000000000*(long)now.Year
				+100000000*(long)now.Month
				+1000000*(long)now.Day
				+10000*(long)now.Hour
				+100*(long)now.Minute
				+(long)now.Second;

			// The prefix is the last dot-separated segment of the client address; an address with
			// no dots is used whole.
			string [] ipnum=Request.UserHostAddress.Split(new Char [] {'.'});
			Label t1=(Label)FindControl("TransactionID");
			t1.Text=ipnum[ipnum.Length-1]+"-"+t.ToString();
		}

		protected System.Data.DataTable GetTable()
		{
			DataGrid g=(DataGrid)FindControl("grid");

			DataTable dt=new DataTable();

			dt.Columns.Add("AutoID",System.Type.GetType("System.Int32")) ;
			dt.Columns.Add("Supplier",System.Type.GetType("System.String")) ;
			dt.Columns.Add("Item",System.Type.GetType("System.String")) ;
			dt.Columns.Add("Quantity",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("Price",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("SubTotal",System.Type.GetType("System.Double")) ;
			dt.Columns.Add("Barcode",System.Type.GetType("System.String")) ;
			dt.Columns.Add("SupplierID",System.Type.GetType("System.String")) ;

			for (int i=0;i<g.Items.Count;i++)
			{
				System.Data.DataRow dr=dt.NewRow();

				dr["AutoID"]=i;
				// Cells are read by position 1 to 7, so the grid's column order must match; empty
				// cells render as &nbsp;, which is stripped.
				dr["Supplier"]=g.Items[i].Cells[1].Text.Replace("&nbsp;","");
				dr["Item"]=g.Items[i].Cells[2].Text;
				dr["Quantity"]=double.Parse(g.Items[i].Cells[3].Text);
				// Price and SubTotal drop their first character before parsing, so the grid must
				// render them with a one-character prefix.
				dr["Price"]=double.Parse(g.Items[i].Cells[4].Text.Substring(1));
				dr["SubTotal"]=double.Parse(g.Items[i].Cells[5].Text.Substring(1));
				dr["Barcode"]=g.Items[i].Cells[6].Text;
				dr["SupplierID"]=g.Items[i].Cells[7].Text.Replace("&nbsp;","");

				dt.Rows.Add(dr);
			}
			return dt;
		}

		protected void OnCmd(object sender, DataGridCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Delete":
					DataTable dt=GetTable();

					// Cell 0 holds AutoID, which equals the row index after BindData; only the
					// first matching row is removed.
					int auto=int.Parse(e.Item.Cells[0].Text);
					for (int i=0;i<dt.Rows.Count;i++)
						if ((int)dt.Rows[i][0]==auto)
						{
							dt.Rows.RemoveAt(i);
							BindData(dt);
							break;
						}
					break;
			}
		}

		private void Reorder(System.Data.DataTable dt)
		{
			for (int i=0;i<dt.Rows.Count;i++)
				dt.Rows[i]["AutoID"]=i;
		}
		private double CalculateTotal(System.Data.DataTable dt)
		{
			double r=0;
			for (int i=0;i<dt.Rows.Count;i++)
				r+=(double)dt.Rows[i]["SubTotal"];

			return r;
		}

		protected void BindData(System.Data.DataTable dt)
		{
			// Renumbering first keeps AutoID equal to the row index, which OnCmd relies on.
			Reorder(dt);

			DataGrid g=(DataGrid)FindControl("grid");
			g.DataSource=dt;
			g.DataBind();

			double t=CalculateTotal(dt);
			Label l=(Label)FindControl("Total");
			// For example, SubTotals of 2.50 and 3 give '5.50'.
			l.Text=t.ToString("F2");
		}

		protected void DisableEnable()
		{
			// With no supplier chosen, the name can be typed freely; once one is chosen, the name
			// box is locked and the detail button is enabled.
			if (get_hidden_value("spl_id")=="")
			{
				disable_button("SupplierDetail");
				enable_textbox("SupplierName");
			}
			else
			{
				enable_button("SupplierDetail");
				disable_textbox("SupplierName");
			}
		}

		protected void OnLookup(object s,EventArgs e)
		{
			System.Data.DataRow row=null;
			string word=get_textbox("SupplierWord");

			if (word!="")
			{
				string tb_nm=get_tb_name1(BUY_OPTS,"S_P");
				// A blank search word skips the lookup and clears the selection, the same as a
				// miss.
				row=get_row(tb_nm,SPL_DATA,word);
			}

			if (row!=null)
			{
				XmlDocument doc=get_xml_information(row);

				set_hidden_value("spl_id",((int)row["ID"]).ToString());
				set_hidden_value("spl_nm",GetItem(doc,"N_M"));
				set_textbox("SupplierName",GetItem(doc,"N_M"));
			}
			else
			{
				set_hidden_value("spl_id","");
				set_textbox("SupplierName","");
			}
			DisableEnable();
		}

		protected void OnSupplierDetail(object s,EventArgs e)
		{
			string tb_nm=get_tb_name0(BUY_OPTS,"S_P");
			open_information_with_tb_pid_id(tb_nm,SPL_DATA,get_hidden_value("spl_id"));
		}
	}
}
