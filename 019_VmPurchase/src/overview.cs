/*
 * Lists saved purchase records between two dates and lets users view or delete them.
 * overview_common1 sets the date pickers from the earliest matching record up to now. Deleting a
 * purchase first reads its saved cart and subtracts each quantity from the matching inventory
 * item's Q_T, and only then removes the record. overview_data restricts the query to PID 101900
 * with a non-empty title plus any keyword filter, and keeps only rows inside the chosen range.
 */
using System;
using System.Data ;
using System.Web.UI ;
using System.Web.UI.WebControls ;

namespace VmPurchase
{
	public class overview_common1 : IXRANEX.base1
	{
		private void Page_Load()
		{
			if (!IsPostBack)
			{
				init_page();

				step_copy();
			}
			else
				step_inc();
		}	

		protected void init_page()
		{
			set_hidden_value("sort","DDate DESC");

			DateTime fd=first_date;
			DateTime ld=System.DateTime.Now;

			set_date_dropdownlist("DA3","DA2","DA1",30);
			set_date("DA3","DA2","DA1",fd);

			set_date_dropdownlist("DB3","DB2","DB1",30);
			set_date("DB3","DB2","DB1",ld);

			set_hidden_value("dt1",fd.ToString());
			set_hidden_value("dt2",ld.ToString());

			BindData();
		}

		protected override System.DateTime get_first_date()
		{
			// Returns the earliest DateTime among records matching GetWhere, or the current time
			// when no record matches.
			System.DateTime dt=System.DateTime.Now; 

			string sql="select * from "+TableName()+" "+GetWhere();
			System.Data.DataTable Mytable=GetTable(sql,GetCnn());
			if (Mytable.Rows.Count>0)
			{
				for (int i=0;i<Mytable.Rows.Count;i++)
				{
					DateTime v=(System.DateTime)Mytable.Rows[i]["DateTime"];
					// The first row seeds the minimum; any later row with an earlier date replaces
					// it.
					if (i==0) dt=v;
					if (v<dt) dt=v;
				}
			}
			return dt;
		}

		protected override void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Delete":
					// Stock must be reduced before deletion because the cart is read from the
					// record being deleted.
					decrease_inventory(e);
					delete_information(e);
					BindData();
					break;

				case "View":
					int n=get_pid(e);
					// A nonzero pid opens the record through a plugin; otherwise a stored link is
					// used if there is one, else the plain viewer.
					if (n!=0)
						grid_open_information_with_plugin(e);
					else
					{
						string link=grid_get_link(e);
						if (link.Length>0)
							grid_open_information_with_link(link,e);
						else
							grid_open_information(e);
					}
					break;
			}
		}

		private void decrease_inventory(DataGridCommandEventArgs e)
		{
			System.IO.StringReader sr=new System.IO.StringReader(System.Web.HttpUtility.HtmlDecode(get_information(e)));
			DataSet ds=new DataSet();
			ds.ReadXml(sr);

			System.Data.DataTable dt=ds.Tables[0];

			for (int i=0;i<dt.Rows.Count;i++)
			{
				string barcode=(string)dt.Rows[i]["Barcode"];
				// Each cart row reverses the quantity that inc_value added; the supplier and price
				// fields are left unchanged.
				double qty=(double)dt.Rows[i]["Quantity"];

				decrease_value(barcode,qty);
			}
		}

		private void decrease_value(string code,double dv)
		{
			string tb_nm=get_tb_name1(BUY_OPTS,"I_Y");
			string sql_word="%<B_C>"+code+"</B_C>%";
			sql_word="'"+System.Web.HttpUtility.HtmlEncode(sql_word).Replace("'","''")+"'";

			DataTable tab=get_table("select * from "+tb_nm+" where Information LIKE "+sql_word);

			if (tab.Rows.Count>0)
			{
				System.Xml.XmlDocument doc=get_xml_information(tab.Rows[0]);

				double number_in_stock=double.Parse(GetItem(doc,"Q_T"));
				// For example, stock 12 minus 2.4 gives 9.6, which F0 saves as '10'.
				double new_value=number_in_stock-dv;
				ModifyItem(doc,"Q_T",new_value.ToString("F0"));

				System.IO.StringWriter sw=new System.IO.StringWriter();
				doc.Save(sw);
				string str_doc=sw.ToString();

				int id=(int)tab.Rows[0]["ID"];

				modify_info(tb_nm,id,str_doc);
			}
		}
	}

	public class overview_data : overview_common1
	{
		private System.Data.DataTable TableFrame()
		{
			System.Data.DataTable Table=new System.Data.DataTable();

			Table.Columns.Add("ID",System.Type.GetType("System.Int32"));

			Table.Columns.Add("DDate",System.Type.GetType("System.DateTime"));
			Table.Columns.Add("Title",System.Type.GetType("System.String"));

			return Table;
		}

		protected override System.Data.DataTable bind_data(System.Data.DataTable dt,System.DateTime dt1,System.DateTime dt2)
		{
			long n=0;
			DataTable Table=TableFrame();
			for (int i=0;i<dt.Rows.Count;i++)
			{
				System.DateTime date=(DateTime)dt.Rows[i]["DateTime"];
				// Both bounds are inclusive.
				if (date>=dt1 && date<=dt2)
				{
					System.Data.DataRow row=Table.NewRow();

					row["ID"]=dt.Rows[i]["ID"];
					row["DDate"]=date;
					row["Title"]=dt.Rows[i]["Title"];

					Table.Rows.Add(row);
					n++;
				}
			}

			// n counts the rows kept and is shown together with the range in short date format.
			set_label_value("TotalRecords",n.ToString());
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			return Table;
		}

		protected override string GetWhere(){
			string where="where (PID=101900 AND Title<>'')";

			string w=keyword_sql(get_textbox("Keyword"));
			// w is joined directly after 'AND' with no separator added here.
			if (w!="")
				return where+" AND"+w;
			else
				return where;
		}

		public void Item_Bound_1(object sender,DataGridItemEventArgs e)
		{
			if (e.Item.ItemType==ListItemType.Header || e.Item.ItemType==ListItemType.Footer) return;

			int ncell=e.Item.Cells.Count;
			// The last cell holds the delete link. Its onclick shows a confirmation with the text
			// from the del hidden field, and cancelling returns false so no postback happens.
			TableCell tb=e.Item.Cells[ncell-1];  
			LinkButton bt1=(LinkButton)tb.Controls[0];
			bt1.Attributes.Add("onclick","javascript: return confirm('"+get_hidden_value("del")+"')");

			if(e.Item.ItemType==ListItemType.Item ||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Data rows turn highlighted on hover and get their previous background color back
				// on mouse-out.
				e.Item.Attributes.Add("onmouseover","currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=currentcolor");
			}
		}
	}
}
