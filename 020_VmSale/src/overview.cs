/*
 * Lists saved sales within a date range and handles deleting and viewing them. On a first request,
 * init_page sets the sort to newest first, fills both date pickers with first_date and now, and
 * stores the range in hidden fields before binding; postbacks call step_inc. overview_data turns
 * each SEL_DATA record in range into one row with its title and the summed SubTotal of its cart.
 * Deleting a sale first adds each line's quantity back to the matching inventory record, reversing
 * what data_add subtracted, then deletes the record and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using IXRANEX;

namespace VmSale
{
	public class overview_common1 : base1
	{
		private void Page_Load() 
		{
			if (!IsPostBack) 
			{
				init_page();
				step_copy();
			} 
			else
			{
				step_inc();
			}
		}
		protected void init_page() 
		{	
			set_hidden_value("sort","DDate DESC");
			DateTime d1=first_date;
			DateTime d2=DateTime.Now;
			set_date_dropdownlist("DA3","DA2","DA1",30);
			set_date("DA3","DA2","DA1",d1);
			set_date_dropdownlist("DB3","DB2","DB1",30);
			set_date("DB3","DB2","DB1",d2);
			// The chosen range is kept in the dt1 and dt2 hidden fields across postbacks.
			set_hidden_value("dt1",d1.ToString());
			set_hidden_value("dt2",d2.ToString());
			BindData();
		}
		protected override DateTime get_first_date()
		{
			// Sets the start of the default range to fifteen years before today.
			return System.DateTime.Today.AddYears(-15);
		}
		protected override void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			switch(e.CommandName)
			{
				case "Delete": 
					// Stock is restored before the delete because increase_inventory reads the
					// cart from that record's Information.
					increase_inventory(e);
					delete_information(e);
					BindData(); 
					break;
				case "View":
					// A nonzero PID opens the record through its plugin; otherwise a stored link
					// is used if present, else the plain view.
					int pid=get_pid(e);
					if (pid!=0)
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
				default:
					return;
			}
		}
		private void increase_inventory(DataGridCommandEventArgs e)
		{
			// Information holds HTML-encoded XML with an inline schema, so decoding and ReadXml
			// give a typed cart table whose Quantity casts directly to double.
			string html = HttpUtility.HtmlDecode(get_information(e));
			StringReader sr= new StringReader(html);
			DataSet ds = new DataSet();
			ds.ReadXml(sr);
			DataTable dt = ds.Tables[0];
			for(int i=0; i < dt.Rows.Count; i++)
			{
				string code = (string)dt.Rows[i]["Barcode"];
				double qty = (double)dt.Rows[i]["Quantity"];
				increase_value(code, qty); 
			}
		}
		private void increase_value(string code,double dv)
		{
			string tb=get_tb_name1(SEL_OPTS,"I_Y");
			string code2=barcode_pattern(code);
			DataTable dt=get_table("select * from "+tb+" where Information LIKE "+code2);
			if (dt.Rows.Count>0)
			{
				XmlDocument infoDoc = get_xml_information(dt.Rows[0]);
				// Adds the quantity back and stores it rounded by F0; a barcode no longer in
				// inventory is skipped.
				double newqty = double.Parse(GetItem(infoDoc,"Q_T"))+dv;		
				ModifyItem(infoDoc,"Q_T",newqty.ToString("F0"));
				StringWriter sw = new StringWriter();
				infoDoc.Save(sw);
				string Information = sw.ToString();
				int ID = (int)dt.Rows[0]["ID"];
				modify_info(tb,ID,Information);
			}
		}
		private static string barcode_pattern(string code)
		{
			string pattern = HttpUtility.HtmlEncode("%<B_C>"+code+"</B_C>%");
			return "'"+pattern.Replace("'","''")+"'";
		}
	}

	
	public class overview_data : overview_common1
	{
		private DataTable TableFrame()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", Type.GetType("System.Int32"));
			dt.Columns.Add("DDate", Type.GetType("System.DateTime"));
			dt.Columns.Add("Title", Type.GetType("System.String"));
			dt.Columns.Add("Amount", Type.GetType("System.Double"));
			return dt;
		}
		protected override DataTable bind_data(DataTable dt,DateTime dt1, DateTime dt2)
		{
			long Records=0;
			DataTable TableTmp = TableFrame();
			for(int i=0; i < dt.Rows.Count; i++) 
			{
				DateTime ddate=(DateTime)dt.Rows[i]["DateTime"];
				// Both ends of the range are inclusive.
				if (ddate>=dt1 && ddate<=dt2)
				{
					string html = HttpUtility.HtmlDecode((string)dt.Rows[i]["Information"]);
					StringReader sr= new StringReader(html);
					DataSet ds = new DataSet();
					ds.ReadXml(sr);
					// Amount is recomputed from the cart's SubTotal column, so it excludes the
					// SubTotalGST tax.
					double total = field_sum(ds.Tables[0],"SubTotal");
					DataRow row=TableTmp.NewRow();
					row["ID"]=dt.Rows[i]["ID"];
					row["DDate"]=ddate;
					row["Title"]=dt.Rows[i]["Title"];
					row["Amount"]=total;
					TableTmp.Rows.Add(row);
					Records++;
				}
			}
			set_label_value("TotalRecords", Records.ToString());
			set_label_value("StartDate", dt1.ToString("d"));
			set_label_value("EndDate", dt2.ToString("d"));

			return TableTmp;
		}
		protected override string GetWhere()
		{
			string str="where (PID="+SEL_DATA+")";
			string tmp=keyword_sql(get_textbox("Keyword"));
			if (tmp!="") return str+" AND"+tmp; else return str;
		}
		public void Item_Bound_1(Object sender, DataGridItemEventArgs e) 
		{
			if (e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Footer)
				return;

			int columnCount=e.Item.Cells.Count-1;
			// The first control in the last cell must be a LinkButton; clicking it asks for
			// confirmation with the text from the del hidden field.
			TableCell cell = e.Item.Cells[columnCount];
			LinkButton cb = (LinkButton)cell.Controls[0];
			cb.Attributes.Add("onclick", "javascript: return confirm('" + get_hidden_value("del") + "')");
			// Only data rows get the hover highlight; header and footer rows returned above.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				e.Item.Attributes.Add("onmouseover","currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=currentcolor");
			}
		}
	}
}
