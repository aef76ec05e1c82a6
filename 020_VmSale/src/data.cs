/*
 * Implements the sale screen's cart and its saved transactions. The cart lives only in the
 * DataGrid named grid. Each handler rebuilds a DataTable from the rendered cells with GetTable,
 * changes it, and passes it to BindData, which renumbers AutoID, rebinds the grid and refreshes
 * the total labels. data_add adds lines by barcode lookup against the inventory table; OnTransact
 * stores the cart plus an info table as one XML document and lowers each item's stock. data_main
 * and data_limited1 load a saved transaction back into the grid for viewing, and export_add adds
 * lines with a fixed tax category and zero tax.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;

namespace VmSale
{
	public class data_common1 : common0
	{
		/// <summary>
		/// Binds an empty cart whose columns match those GetTable rebuilds, so later reads and
		/// writes see the same schema.
		/// </summary>
		protected void NewCartTable()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("AutoID", Type.GetType("System.Int32"));
			dt.Columns.Add("Item", Type.GetType("System.String"));
			dt.Columns.Add("Quantity", Type.GetType("System.Double"));
			dt.Columns.Add("Price", Type.GetType("System.Double"));
			dt.Columns.Add("TaxCategory", Type.GetType("System.String"));
			dt.Columns.Add("Tax", Type.GetType("System.Double"));
			dt.Columns.Add("SubTotal", Type.GetType("System.Double"));
			dt.Columns.Add("SubTotalGST", Type.GetType("System.Double"));
			dt.Columns.Add("Barcode", Type.GetType("System.String"));
			BindData(dt);
		}

		protected void new_transaction_id()
		{
			DateTime dt=DateTime.Now;
			// Packs the local time into one number by place value: each field below the year takes
			// two decimal digits, so the seconds are the last two digits and the year leads.
			long t= 10000000000*dt.Year+100000000*dt.Month+1000000*dt.Day+10000*dt.Hour+100*dt.Minute+dt.Second;
			// The part after the last dot of the client address becomes the ID prefix; an address
			// with no dot is used whole.
			string[] ipAddressOctets=Request.UserHostAddress.Split('.');
			set_label("TransactionID",ipAddressOctets[ipAddressOctets.Length-1]+"-"+t.ToString());
			set_label("TransactionDT",dt.ToString("F"));
		}
		protected DataTable GetTable()
		{
			// Reads the cart back from fixed cell positions, cell 1 for item through cell 8 for
			// barcode; cell 0 is not read, and AutoID is reset to the row index.
			DataGrid grid = (DataGrid)FindControl("grid");
			DataTable dt = new DataTable();
			dt.Columns.Add("AutoID", Type.GetType("System.Int32"));
			dt.Columns.Add("Item", Type.GetType("System.String"));
			dt.Columns.Add("Quantity", Type.GetType("System.Double"));
			dt.Columns.Add("Price", Type.GetType("System.Double"));
			dt.Columns.Add("TaxCategory", Type.GetType("System.String"));
			dt.Columns.Add("Tax", Type.GetType("System.Double"));
			dt.Columns.Add("SubTotal", Type.GetType("System.Double"));
			dt.Columns.Add("SubTotalGST", Type.GetType("System.Double"));
			dt.Columns.Add("Barcode", Type.GetType("System.String"));

			for(int i=0; i < grid.Items.Count; i++)
			{
				DataRow dr=dt.NewRow();
				dr["AutoID"]=i;
				TableCell cell=grid.Items[i].Cells[1];
				dr["Item"]=cell.Text;
				cell=grid.Items[i].Cells[2];
				dr["Quantity"]=double.Parse(cell.Text);
				cell=grid.Items[i].Cells[3];
				// Substring(1) skips the first character of the price, tax and subtotal cells, so
				// each must hold one leading character before the number or the parse fails.
				dr["Price"]=double.Parse(cell.Text.Substring(1));
				cell=grid.Items[i].Cells[4];
				dr["TaxCategory"]=cell.Text;
				cell=grid.Items[i].Cells[5];
				dr["Tax"]=double.Parse(cell.Text.Substring(1));
				cell=grid.Items[i].Cells[6];
				dr["SubTotal"]=double.Parse(cell.Text.Substring(1));
				cell=grid.Items[i].Cells[7];
				dr["SubTotalGST"]=double.Parse(cell.Text.Substring(1));
				cell=grid.Items[i].Cells[8];
				dr["Barcode"]=cell.Text;
				dt.Rows.Add(dr);
			}
			return dt;
		}

		protected void OnCmd(object sender, DataGridCommandEventArgs e)
		{
			switch(e.CommandName)
			{
				case "Delete":{
								  DataTable dt=GetTable();
								  // Cell 0 shows the row's AutoID; since BindData renumbers rows
								  // 0..n-1 and GetTable uses the row index, the match removes the
								  // row at that position.
								  int autoID=int.Parse(e.Item.Cells[0].Text);
								  for(int i=0; i < dt.Rows.Count; i++)
									  if ((int)(dt.Rows[i][0]) == autoID) 
									  { 
										  dt.Rows.RemoveAt(i);
										  BindData(dt); 
										  break;
									  }
							  }break;
			}
		}
		private void Reorder(DataTable dt)
		{
			// Keeps AutoID equal to row position after deletes and appends, so the IDs shown stay
			// 0..n-1.
			for(int i=0; i < dt.Rows.Count; i++) dt.Rows[i]["AutoID"]=i;
		}
		protected void BindData(DataTable dt)
		{
			Reorder(dt);
			DataGrid grid=(DataGrid)FindControl("grid");
			grid.DataSource=dt;
			grid.DataBind();

			// Totals are column sums; TotalPayment starts equal to Total.
			double total=field_sum(dt,"SubTotal");
			double totalGST=field_sum(dt,"SubTotalGST");

			set_label("Total", total.ToString("F2"));
			set_label("TotalPayment", total.ToString("F2"));
			set_label("TotalGST", totalGST.ToString("F2"));
		}
		protected void OnLookup(object s, EventArgs e)
		{
			DataRow row=null;
			string tb=get_tb_name0(SEL_OPTS,"C_M");
			// When the customer is found, the name goes to both the textbox and ctm_nm, so
			// OnCustomerDetail can later tell whether the user edited it.
			row=get_row(tb,get_hidden_value("ctm_id"));
			if (row!=null) 
			{
				XmlDocument doc = get_xml_information(row);
				set_hidden_value("ctm_id",((int)row["ID"]).ToString());
				set_hidden_value("ctm_nm",GetItem(doc,"N_M"));
				set_textbox("CustomerName",GetItem(doc,"N_M"));
				string name  = GetItem(doc,"N_M");
				string BuyerAddress=GetItem(doc,"A_D");	
				string CustomerInfo=name;
				// The address is appended only when present, giving "name, address" or just
				// "name".
				if (BuyerAddress!="") CustomerInfo+=", "+BuyerAddress;
				set_label("CustomerInfo", CustomerInfo);
			} 
			else 
			{
				set_hidden_value("ctm_id","");
				set_textbox("CustomerName","");
				set_label("CustomerInfo", "");
			}
		}
		public void OnCustomerDetail(object s, EventArgs e)
		{
			// Opens the customer record only while the textbox still holds the name saved by the
			// lookup; an edited or empty selection goes to the no-information page.
			if (get_hidden_value("ctm_id")!="" && get_hidden_value("ctm_nm")==get_textbox("CustomerName"))
			{
				string tb=get_tb_name0(SEL_OPTS,"C_M");
				open_information_with_tb_pid_id(tb,CTM_DATA,get_hidden_value("ctm_id"));
			}
			else
			{
				Response.Redirect("../../common/noinfo.htm");
			}
		}
	}

	public class data_main : data_common1
	{
		protected override void init_page()
		{
			string tb1=Request.QueryString["TB"];
			string id=Request.QueryString["ID"];
			// Requests carrying TB are forwarded to limited1.aspx with TB and ID passed through;
			// only requests without TB are handled here.
			if (tb1!=null)
			{
				Response.Redirect("limited1.aspx?TB="+tb1+"&ID="+id);
				return;
			}
			NewCartTable();
			DataRow row = this.row;
			if (row!=null)
			{
				// A password mismatch returns early and leaves the empty cart bound above.
				if (! match_pw(Request.QueryString["PW"],row["PWView"])) return;
				// Information holds HTML-encoded XML written by insert_transaction; its first
				// table is the cart, which is bound after hiding grid column 1.
				string html = HttpUtility.HtmlDecode((string)row["Information"]);
				StringReader sr= new StringReader(html);
				DataSet ds = new DataSet();
				ds.ReadXml(sr);
				hide_grid_column("grid",1);
				BindData(ds.Tables[0]);
				XmlDocument doc = get_xml_information(row);
				set_label("TransactionID",GetItem(doc,"I_D"));
				set_label("TransactionDT",((DateTime)row["DateTime"]).ToString("F"));
				set_label("BusinessInfo",GetItem(doc,"B_I"));
				set_label("CustomerInfo",GetItem(doc,"C_I"));
				set_label("Staff",(string)row["Author"]);
			}
		}
	}
	public class data_add : data_common1
	{
		/// <summary>
		/// Reset to Flag=0 on every request; only the fourth reserved code in OnScan sets Flag=1
		/// for that response.
		/// </summary>
		public string js="<Script language=JavaScript>Flag=0;</Script>";
		protected override void init_page()
		{
			NewCartTable();
			new_transaction_id();
			set_label("BusinessInfo", get_information(SYS_0051,"B_N")+" "+get_information(SYS_0051,"A_D")+" "+get_information(SYS_0051,"T_E"));
		}
		protected void OnScan(object s, EventArgs e)
		{
			string tmp = get_textbox("code");
			long code=0;
			try {code=long.Parse(tmp);}
			catch(Exception){}
			// Four fixed numeric codes act as commands: start a new sale, complete the sale,
			// remove the last line, and set Flag to 1. Any other nonzero code is looked up as an
			// item barcode. Input that does not parse as a long leaves code at 0, so only the
			// customer refresh below runs.
			if (code==9787111059004) 
			{
				OnStart(s,e);
			} 
			else if (code==9787302048695) 
			{
				OnTransact(s,e);
			} 
			else if (code==9787111065203) 
			{
				DeleteLastLine();
			} 
			else if (code==9787980026596) 
			{
				js="<Script language=JavaScript>Flag=1;</Script>";
			} 
			else if (code!=0)
			{
				set_label("Msg","");
				string tb=get_tb_name1(SEL_OPTS,"I_Y");
				// The pattern matches the barcode inside a B_C element of the encoded Information
				// text; only the first matching row is used.
				string code2=barcode_pattern(tmp);
				DataTable dt=get_table("select Information from "+tb+" where Information LIKE "+code2);
				if (dt.Rows.Count>0)
				{
					XmlDocument infoDoc = get_xml_information(dt.Rows[0]);
					string item = GetItem(infoDoc,"I_M");
					string taxCat = GetItem(infoDoc,"T_C");
					double price = double.Parse(GetItem(infoDoc,"P_C"));
					double tax = double.Parse(GetItem(infoDoc,"T_A"));
					double qty;
					// If the qty textbox is not a number, no line is added. add_to_cart is virtual
					// so export_add can replace the tax data.
					if (double.TryParse(get_textbox("qty"),out qty)) add_to_cart(tmp,item,qty,price,taxCat,tax);
					else set_label("Msg","Error");
				}
				else
				{
					set_label("Msg","No "+tmp+" record");
				}
			}
			// Keeps CustomerInfo in step with a typed customer name on every scan.
			if (get_label("CustomerInfo")!=get_textbox("CustomerName"))	set_label("CustomerInfo", get_textbox("CustomerName"));
		}

		protected void OnTransact(object s, EventArgs e)
		{
			insert_transaction();
			// Transact stays disabled until OnStart enables it for the next sale.
			disable_button("Transact");
			set_label("Msg1", "Successful");
		}
		protected void OnStart(object s, EventArgs e)
		{
			NewCartTable();
			new_transaction_id();
			enable_button("Transact");
			set_label("Msg1", "");

			set_label("CustomerInfo","");
			set_textbox("CustomerName","");
			set_textbox("CustomerWord","");
		}
		/// <summary>
		/// Builds the one-row table of sale header fields stored beside the cart; I_D, B_I and C_I
		/// are the keys data_main and data_limited1 read back with GetItem.
		/// </summary>
		private DataTable InfoTable(string ID, string BusinessInfo, string CustomerInfo, string ctm_id)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("I_D", Type.GetType("System.String"));
			dt.Columns.Add("B_I", Type.GetType("System.String"));
			dt.Columns.Add("C_I", Type.GetType("System.String"));
			dt.Columns.Add("C_T_M", Type.GetType("System.String"));
			DataRow dr=dt.NewRow();
			dr["I_D"]=ID;
			dr["B_I"]=BusinessInfo;
			dr["C_I"]=CustomerInfo;
			dr["C_T_M"]=ctm_id;
			dt.Rows.Add(dr);
			return dt;
		}
		protected void AddToCart(string barcode, string item, double qty, double price, string taxCat, double tax)
		{
			DataTable dt=GetTable();
			DataRow dr=dt.NewRow();
			dr["AutoID"]=dt.Rows.Count;
			dr["Item"]=item;
			dr["Quantity"]=qty;
			dr["Price"]=price;
			dr["TaxCategory"]=taxCat;
			dr["Tax"]=tax;
			// Subtotals are quantity times unit price and unit tax; for example, 3 at 2.50 with
			// 0.25 tax gives 7.50 and 0.75.
			dr["SubTotal"]=qty*price;
			dr["SubTotalGST"]=qty*tax;
			dr["Barcode"]=barcode;
			dt.Rows.Add(dr);
			BindData(dt); 
		}
		private void DeleteLastLine()
		{
			DataTable dt=GetTable();
			int n=dt.Rows.Count;
			if (n>0)
			{
				// Removes the most recent line; an empty cart is left as is.
				dt.Rows.RemoveAt(n-1); 
				BindData(dt); 
			}
		}
		private void insert_transaction()
		{
			string ID=get_label("TransactionID");
			string Total = get_label("Total");
			string BusinessInfo = get_label("BusinessInfo");
			string CustomerInfo = get_label("CustomerInfo");
			string ctm_id=get_hidden_value("ctm_id");
			DataTable dt=GetTable();
			int cnt = dt.Rows.Count;
			if (cnt>0)
			{
				DataSet ds = new DataSet("Sell");
				// The cart is added first, so readers that take Tables[0] get the cart rather than
				// the info table.
				ds.Tables.Add(dt); 
				ds.Tables.Add(InfoTable(ID,BusinessInfo,CustomerInfo,ctm_id));
				StringWriter sw = new StringWriter();
				// WriteSchema stores the column types inline, so a later ReadXml returns Quantity
				// and Price as doubles and the direct casts on reading succeed.
				ds.WriteXml(sw, XmlWriteMode.WriteSchema);
				string html=sw.ToString();
				string title = ID+" "+Total+" "+CustomerInfo;
				add_info_with_title_pid_info(title,SEL_DATA,html);
				for(int i=0; i < cnt; i++)
				{
					string code = (string)dt.Rows[i]["Barcode"];
					double qty = (double)dt.Rows[i]["Quantity"];
					// The MonitorObject lock is held for each line's update, so the
					// read-modify-write in inc_value does not interleave with another request
					// holding the same lock.
					System.Threading.Monitor.Enter(MonitorObject());
					try {inc_value(code, qty);}
					finally {System.Threading.Monitor.Exit(MonitorObject());}
				}
			}
		}
		protected void inc_value(string code,double dv)
		{
			string tb=get_tb_name1(SEL_OPTS,"I_Y");
			string code2=barcode_pattern(code);
			DataTable dt=get_table("select * from "+tb+" where Information LIKE "+code2);
			if (dt.Rows.Count>0)
			{
				XmlDocument infoDoc = get_xml_information(dt.Rows[0]);
				// Stock drops by the sold quantity and is stored rounded by F0; for example, 10
				// minus 2.4 is saved as "8". A barcode with no inventory row is skipped.
				double newqty = double.Parse(GetItem(infoDoc,"Q_T"))-dv;		
				ModifyItem(infoDoc,"Q_T",newqty.ToString("F0"));
				StringWriter sw = new StringWriter();
				infoDoc.Save(sw);
				string Information = sw.ToString();
				int ID = (int)dt.Rows[0]["ID"];
				modify_info(tb,ID,Information);
			}
		}
		protected void OnChange(object s,EventArgs e)
		{
			try
			{
				// Change is tendered minus Total, for example 20 on 17.35 gives 2.65; a
				// non-numeric amount shows Error instead.
				double tendered = double.Parse(get_textbox("P1"));
				double totalExpense = double.Parse(get_label("Total"));
				string change = (tendered - totalExpense).ToString("F2");
				set_textbox("P2",change);
			}
			catch(Exception)
			{
				set_label("Msg","Error");
			}
		}
		protected virtual void add_to_cart(string barcode, string item, double qty, double price, string taxCat, double tax)
		{
			AddToCart(barcode,item,qty,price,taxCat,tax);
		}
		private static string barcode_pattern(string code)
		{
			// The pattern is HTML-encoded because Information stores encoded XML, and single
			// quotes are doubled to stay inside the SQL string literal.
			string pattern = HttpUtility.HtmlEncode("%<B_C>"+code+"</B_C>%");
			return "'"+pattern.Replace("'","''")+"'";
		}
	}//end of data_add

	public class data_limited1 : data_common1
	{
		protected override void init_page()
		{
			string tb=Request.QueryString["TB"];
			string id=Request.QueryString["ID"];
			if (tb!=null)
			{
				// Without Limited1 permission on TB, the page shows only the message and an empty
				// cart.
				if (!permission(tb,"Limited1"))  {set_label("Dept","No 'Limited 1' permission to access."); return;} 
				set_label("Dept",tb);
				DataRow row = get_row(tb,id);
				if (row!=null)
				{
					if (! match_pw(Request.QueryString["PW"],row["PWView"])) return;
					string html = HttpUtility.HtmlDecode((string)row["Information"]);
					StringReader sr= new StringReader(html);
					DataSet ds = new DataSet();
					ds.ReadXml(sr);
					hide_grid_column("grid",1);
					BindData(ds.Tables[0]);
					XmlDocument doc = get_xml_information(row);
					set_label("TransactionID",GetItem(doc,"I_D"));
					set_label("TransactionDT",((DateTime)row["DateTime"]).ToString("F"));
					set_label("BusinessInfo",GetItem(doc,"B_I"));
					set_label("CustomerInfo",GetItem(doc,"C_I"));
					set_label("Staff",(string)row["Author"]);
				}
			}
		}
	}
	public class export_add:data_add
	{
		protected override void add_to_cart(string barcode, string item, double qty, double price, string taxCat, double tax)
		{
			// Export lines get category Export and zero tax, so their SubTotalGST is always 0.
			AddToCart(barcode,item,qty,price,"Export",0);
		}
	}
}
