/*
 * Pages for entering and viewing purchases. data_add fills a cart in the grid: each scan of a
 * numeric barcode looks up the inventory record whose XML holds that barcode and adds a row with
 * the typed price and quantity. Transact saves the whole cart as one XML record with schema, then
 * raises each item's stock. data_main rebuilds a saved purchase from that XML for display.
 */
namespace VmPurchase
{
	using System;
	using System.Data ;
	using System.Web.UI ;
	using System.Web.UI.WebControls ;
	using System.Xml ;
	using System.IO;

	

	public class data_add : data_common1
	{		
		protected override void init_page()
		{
			NewCartTable();
			new_transaction_id();

			set_label("BusinessName",get_information(SYS_0051,"B_N"));
			DisableEnable();
		}

		protected void OnScan(object s,EventArgs e)
		{
			string code=get_textbox("code");

			long t=0;
			try
			{
				t=long.Parse(code);
			}
			catch (Exception)
			{}
			// A non-numeric or zero code leaves t at 0, so the scan is ignored without any
			// message.
			if (t!=0)
			{
				set_label("Msg","");

				string tb_nm=get_tb_name1(BUY_OPTS,"I_Y");

				// Matches rows whose Information text contains the <B_C>code</B_C> fragment; only
				// the first matching row is used.
				string sql_word="%<B_C>"+code+"</B_C>%";
				sql_word="'"+System.Web.HttpUtility.HtmlEncode(sql_word)+"'";

				DataTable tab=get_table("select Information from "+tb_nm+" where Information LIKE "+
					sql_word);

				if (tab.Rows.Count>0)
				{
					XmlDocument doc=get_xml_information(tab.Rows[0]);

					string spl_id=GetItem(doc,"S_P_L");
					string spl_nm=GetItem(doc,"S_N");
					// If the form has a typed supplier name that differs from the item's stored
					// one, the typed name wins and its id comes from the spl_id hidden field.
					if (get_textbox("SupplierName")!="" && spl_nm!=get_textbox("SupplierName"))
					{
						spl_id=get_hidden_value("spl_id");
						spl_nm=get_textbox("SupplierName");
					}

					string item=GetItem(doc,"I_M");
					double price,qty;
					if (double.TryParse(get_textbox("Price"),out price) && double.TryParse(get_textbox("qty"),out qty))
						AddToCart(code,spl_id,spl_nm,item,qty,price);
					else
						set_label("Msg","Error");
				}
				else
					set_label("Msg","No "+code+" record");
			}
		}

		protected void OnTransact(object s,EventArgs e)
		{
			insert_transaction();
			disable_button("Transact");
			set_label("Msg1","Successful");
		}

		protected void OnStart(object s,EventArgs e)
		{
			NewCartTable();
			new_transaction_id();
			enable_button("Transact");
			set_label("Msg1","");
		}

		System.Data.DataTable InfoTable(string ID)
		{
			System.Data.DataTable dt=new DataTable();

			dt.Columns.Add("I_D",System.Type.GetType("System.String")) ;

			System.Data.DataRow dr=dt.NewRow();

			dr["I_D"]=ID;

			dt.Rows.Add(dr);

			return dt;
		}

		private void AddToCart(string barcode,string spl_id,string supplier,string item,double qty,double price)
		{
			System.Data.DataTable dt=GetTable();

			System.Data.DataRow dr=dt.NewRow();

			// AutoID is set to the next index, but BindData renumbers every row anyway.
			dr["AutoID"]=dt.Rows.Count;
			dr["Supplier"]=supplier;
			dr["Item"]=item;
			dr["Quantity"]=qty;
			dr["Price"]=price;
			dr["SubTotal"]=qty*price;
			dr["Barcode"]=barcode;
			dr["SupplierID"]=spl_id;
			dt.Rows.Add(dr);

			BindData(dt);
		}
		private void DeleteLastLine()
		{
			System.Data.DataTable dt=GetTable();

			if (dt.Rows.Count>0)
			{
				dt.Rows.RemoveAt(dt.Rows.Count-1);

				BindData(dt);
			}
		}
		private void insert_transaction()
		{
			// The cart is read back from the grid and the total from the Total label, so what gets
			// saved is what was last rendered; an empty cart saves nothing.
			string trans_id=get_label("TransactionID");
			string dd=get_label("Total");
			System.Data.DataTable dt=GetTable();
			int size=dt.Rows.Count;

			if (size>0)
			{
				System.Data.DataSet dataSet=new System.Data.DataSet("Buy");
				// Table 0 of the saved XML is the cart, which data_main and decrease_inventory
				// read back. A second, one-row I_D table holds the transaction id, and the record
				// title is the id and total joined by a space.
				dataSet.Tables.Add(dt);
				dataSet.Tables.Add(InfoTable(trans_id));

				System.IO.StringWriter sw=new StringWriter();
				dataSet.WriteXml(sw,XmlWriteMode.WriteSchema);
				string str=sw.ToString();

				string title=trans_id+" "+dd;
				add_info_with_title_pid_info(title,BUY_DATA,str);

				for (int i=0;i<size;i++)
				{
					string barcode=(string)dt.Rows[i]["Barcode"];
					string spl_id=(string)dt.Rows[i]["SupplierID"];
					string supplier=(string)dt.Rows[i]["Supplier"];
					double qty=(double)dt.Rows[i]["Quantity"];
					double price=(double)dt.Rows[i]["Price"];
					// Each stock update runs while holding the monitor from MonitorObject, so
					// requests using that monitor do not interleave their read-modify-write of an
					// inventory record.
					System.Threading.Monitor.Enter(MonitorObject());
					try
					{
						inc_value(barcode,spl_id,supplier,qty,price);
					}
					finally
					{
						System.Threading.Monitor.Exit(MonitorObject());
					}
				}
			}
		}

		protected void inc_value(string code,string spl_id,string spl_nm, double dv,double price)
		{
			string tb_nm=get_tb_name1(BUY_OPTS,"I_Y");
			string sql_word="%<B_C>"+code+"</B_C>%";
			sql_word="'"+System.Web.HttpUtility.HtmlEncode(sql_word).Replace("'","''")+"'";

            DataTable tab=get_table("select * from "+tb_nm+" where Information LIKE "+sql_word);

			if (tab.Rows.Count>0)
			{
				XmlDocument doc=get_xml_information(tab.Rows[0]);

				// Adds the bought quantity to Q_T and writes it with F0, e.g. 10 + 2.4 is saved as
				// '12'. The supplier and price fields are overwritten with this purchase's values.
				double number_in_stock=double.Parse(GetItem(doc,"Q_T"));
				double new_value=number_in_stock+dv;
				ModifyItem(doc,"Q_T",new_value.ToString("F0"));
				ModifyItem(doc,"S_P_L",spl_id);
				ModifyItem(doc,"S_N",System.Web.HttpUtility.HtmlEncode(spl_nm));
				ModifyItem(doc,"S_P",price.ToString("F2"));

				System.IO.StringWriter sw=new StringWriter();
				doc.Save(sw);
				string str_doc=sw.ToString();

				int id=(int)tab.Rows[0]["ID"];
				modify_info(tb_nm,id,str_doc);
			}
		}
		protected void OnChange(object s,EventArgs e)
		{
			try
			{
				// Change due is the paid amount P1 minus Total, e.g. 20 - 15.5 gives '4.50'. Any
				// non-numeric value shows Error instead.
				double p1=double.Parse(get_textbox("P1"));
				double p=double.Parse(get_label("Total"));
				string p2=(p1-p).ToString("F2");

				set_textbox("P2",p2);
			}
			catch (Exception)
			{
				set_label("Msg","Error");
			}
		}
	}

	public class data_main : data_common1
	{
		protected override void init_page()
		{
			NewCartTable();

			DataRow row=this.row;
			// this.row is the saved purchase; when it is null, the page shows only an empty cart.
			if (row!=null)
			{
				// Information is HTML-decoded before it is read as XML; table 0 is the cart
				// written by insert_transaction.
				System.IO.StringReader sr=new System.IO.StringReader(System.Web.HttpUtility.HtmlDecode((string)row["Information"]));
				DataSet ds=new DataSet();
				ds.ReadXml(sr);

				hide_grid_column("grid",1);
				BindData(ds.Tables[0]);

				XmlDocument doc=get_xml_information(row);

				set_label("TransactionDT",((System.DateTime)row["DateTime"]).ToString("F"));
				set_label("TransactionID",GetItem(doc,"I_D"));
				set_label("Staff",(string)row["Author"]);
				set_label("BusinessName",get_information(SYS_0051,"B_N"));
			}
		}
	}
}
