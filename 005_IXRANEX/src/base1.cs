/*
 * Shared code-behind for pages that list records for a date range in a grid named grid and edit
 * single records. The range is kept as strings in hidden fields dt1 and dt2, and the sort in
 * hidden field sort. Each button handler sets these, moves the grid to page 0 and calls BindData.
 * BindData queries TableName() with GetWhere() and the range, passes the result through the
 * overridable bind_data, and binds only when that returns a table. Subclasses fill
 * CreateInfo(XmlDocument) to build the XML that OnModify saves.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Xml;
using System.IO;
using System.Web.Mail;

namespace IXRANEX
{
	public class base1 : base0
	{
		protected virtual void OnModify(object s, EventArgs e)
		{
			// Saves the XML built by CreateInfo under the record id held in hidden field infoid.
			on_modify(get_hidden_value("infoid"), CreateInfo());
		}
		protected void OnInvoice(object s, EventArgs e)
		{
			document_link(get_textbox("InvoiceLink"));
		}
		protected void OnSame(object s, EventArgs e)
		{
			set_textbox("Bankings", get_textbox("ReceiptAmount"));
		}

		protected void OnPaymentCategoryListChange(object s, EventArgs e)
		{
			// Each list handler pairs a dropdown with the textbox of the same name without List,
			// and passes that pair to set_list_to_textbox.
			set_list_to_textbox("PaymentCategoryList", "PaymentCategory");
		}
		protected void OnPaymentMethodListChange(object s, EventArgs e)
		{
			set_list_to_textbox("PaymentMethodList", "PaymentMethod");
		}
		protected void OnReceiptCategoryListChange(object s, EventArgs e)
		{
			set_list_to_textbox("ReceiptCategoryList", "ReceiptCategory");
		}
		protected void OnTaxCategoryListChange(object s, EventArgs e)
		{
			set_list_to_textbox("TaxCategoryList", "TaxCategory");
		}

		protected void OnCategoryListChange(object s, EventArgs e)
		{
			set_list_to_textbox("CategoryList", "Category");
		}
		protected void OnSubCategoryListChange(object s, EventArgs e)
		{
			set_list_to_textbox("SubCategoryList", "SubCategory");
		}
		protected void OnProjectCategoryListChange(object s, EventArgs e)
		{
			set_list_to_textbox("ProjectCategoryList", "ProjectCategory");
		}

		protected void OnPTaxRateListChange(object s, EventArgs e)
		{
			string tr = get_dropdownlist("TaxRateList");
			// The last character of the list text is dropped before parsing; for an item '10%'
			// that leaves '10', so r = 0.1. The amount is treated as tax-inclusive, so tax =
			// r*total/(1+r): a total of 110 gives 0.1*110/1.1 = 10.00. double.Parse throws on
			// empty or non-numeric text.
			string v = tr.Substring(0, tr.Length - 1);
			double r = double.Parse(v) / 100.0;
			double total = double.Parse(get_textbox("PaymentAmount"));
			double t = r * total / (1 + r);
			set_textbox("TaxAmount", t.ToString("F2"));
			set_list_to_first("TaxRateList");
		}
		protected void OnRTaxRateListChange(object sender, EventArgs e)
		{
			string tr = get_dropdownlist("TaxRateList");
			string v = tr.Substring(0, tr.Length - 1);
			double r = double.Parse(v) / 100.0;
			double total = double.Parse(get_textbox("ReceiptAmount"));
			// Same calculation as OnPTaxRateListChange, but taken from ReceiptAmount.
			double t = r * total / (1 + r);
			set_textbox("TaxAmount", t.ToString("F2"));
			set_list_to_first("TaxRateList");
		}
		private void on_last(int n)
		{
			DateTime dt1, dt2;
			// The range covers n calendar days ending today: dt1 is midnight n-1 days back, and
			// dt2 is one tick before tomorrow's midnight. Callers pass one more than their names
			// suggest, so OnLast3 with n=4 starts three days before today and covers four days.
			dt1 = DateTime.Today.AddDays(-n + 1);
			set_hidden_value("dt1", dt1.ToString());
			dt2 = DateTime.Today.AddDays(1);
			dt2 = dt2.AddTicks(-1);
			set_hidden_value("dt2", dt2.ToString());
			// Any exception from set_grid_page is swallowed, so BindData still runs.
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}
		protected void OnToday(object s, EventArgs e)
		{
			on_last(1);
		}

		protected void OnLast3(object s, EventArgs e)
		{
			on_last(4);
		}
		protected void OnLast7(object s, EventArgs e)
		{
			on_last(8);
		}
		protected void OnLast30(object s, EventArgs e)
		{
			on_last(31);
		}
		protected void OnYesterday(object s, EventArgs e)
		{
			DateTime dt1, dt2;
			// dt1 is yesterday at midnight and dt2 is one tick before today's midnight, which
			// covers yesterday only.
			dt1 = DateTime.Today.AddDays(-1);
			set_hidden_value("dt1", dt1.ToString());
			dt2 = DateTime.Today.AddDays(0);
			dt2 = dt2.AddTicks(-1);
			set_hidden_value("dt2", dt2.ToString());
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}
		protected void OnPeriod(object s, EventArgs e)
		{
			set_hidden_value("dt1", get_date("DA3", "DA2", "DA1").ToString());
			DateTime dt;
			dt = get_date("DB3", "DB2", "DB1");
			// The end date from the DB lists is moved to the last tick of that day, so records
			// from the whole end day fall in range.
			dt = dt.AddDays(1);
			dt = dt.AddTicks(-1);
			set_hidden_value("dt2", dt.ToString());
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}
		public void OnAnyday(object s, EventArgs e)
		{
			set_hidden_value("dt1", get_date("DC3", "DC2", "DC1").ToString());
			DateTime dt;
			// Both ends come from the same DC lists, giving one whole day.
			dt = get_date("DC3", "DC2", "DC1");
			dt = dt.AddDays(1);
			dt = dt.AddTicks(-1);
			set_hidden_value("dt2", dt.ToString());
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}
		protected virtual DateTime get_first_date()
		{
			// The default start of the All range comes from the base get_first_date with
			// GetWhere() and the D_T column. The list_first_date override returns the same value.
			return get_first_date(GetWhere(), "D_T");
		}
		protected override DateTime list_first_date()
		{
			return get_first_date();
		}
		protected void OnAll(object s, EventArgs e)
		{
			DateTime dt1 = get_first_date();
			DateTime dt2;
			dt2 = DateTime.Today.AddDays(1);
			dt2 = dt2.AddTicks(-1);

			// Both the visible date lists and the hidden range are set, so the lists show the
			// range in use.
			set_date("DA3", "DA2", "DA1", dt1);
			set_hidden_value("dt1", dt1.ToString());
			set_date("DB3", "DB2", "DB1", dt2);
			set_hidden_value("dt2", dt2.ToString());
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}
		
		protected void OnGo(object s, EventArgs e)
		{
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}

		public void OnDirectoryTreeListChanged(object sender, EventArgs e)
		{
			set_list_to_textbox("DirectoryTreeList", "DirectoryTree");
		}

		protected void OnBindData(object s, EventArgs e)
		{
			try
			{
				set_grid_page("grid", 0);
			}
			catch (Exception)
			{ }
			BindData();
		}

		protected void OnRefresh(object s, EventArgs e)
		{
			BindData();
		}

		public void OnDelete(object s, EventArgs e)
		{
			delete_information(get_hidden_value("infoid"));
			js_del = "<script>_vm_del=1;</script>";
		}

		protected void ChangePage(object sender, DataGridPageChangedEventArgs e)
		{
			DataGrid grid = (DataGrid)FindControl("grid");
			grid.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}
		protected void OnSort(object sender, DataGridSortCommandEventArgs e)
		{
			string sort = get_hidden_value("sort");
			string[] tmp;
			int st;
			tmp = sort.Split(new char[] { ' ' });
			st = tmp.Length;
			// A one-word stored sort always turns the clicked column to DESC, whichever column it
			// named, and a two-word sort turns it ascending. For example, stored 'Title' plus a
			// click on Amount gives 'Amount DESC'.
			string desc = e.SortExpression;
			if (st == 1)
				desc = e.SortExpression + " DESC";
			set_hidden_value("sort", desc);
			BindData();
		}
		protected virtual void OnCommand(object sender, DataGridCommandEventArgs e)
		{
			// Invoice opens the link held in item I_V; View and Edit go to the plugin helpers;
			// other commands are ignored.
			switch (e.CommandName)
			{
				case "Invoice":
					grid_open_link(e, "I_V");
					break;
				case "View":
					grid_open_information_with_plugin(e);
					break;
				case "Edit":
					grid_modify_information_with_plugin(e);
					break;
			}
		}

		protected virtual void CreateInfo(XmlDocument doc)
		{ }
		protected virtual string CreateInfo()
		{
			// Starts from an empty root element, lets the overload add child items, and returns
			// the saved XML as a string. Without an override the result holds only root.
			XmlDocument doc = new XmlDocument();
			string def = "<root></root>";
			doc.Load(new StringReader(def));
			CreateInfo(doc);

			StringWriter sw = new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		protected virtual DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			return null;
		}
		protected virtual void BindData()
		{
			// DateTime.Parse reads back strings written by ToString, so both use the current
			// culture. Missing dt1 or dt2 makes it throw, so init_page_0 or a date handler must
			// run before the first bind.
			DateTime dt1 = DateTime.Parse(get_hidden_value("dt1"));
			DateTime dt2 = DateTime.Parse(get_hidden_value("dt2"));
			DataTable dt = get_table("select * from " + TableName() + " " + GetWhere(), dt1, dt2);
			// When get_table or bind_data returns null, the grid is not touched.
			if (dt != null)
			{
				DataTable bdt = bind_data(dt, dt1, dt2);
				if (bdt != null)
				{
					DataGrid grid = (DataGrid)FindControl("grid");
                    bdt.DefaultView.Sort = get_hidden_value("sort");
                    grid.AllowPaging = bdt.Rows.Count > grid.PageSize;
					grid.DataSource = bdt;
					this.HideEdit(grid);
					grid.DataBind();
				}
			}
		}
		protected virtual void HideEdit(DataGrid grid)
		{
			// Grid column 1 is hidden whenever may_modify returns false.
			if (may_modify() == false)
			{
				hide_grid_column(grid, 1);
			}
		}
		protected virtual string GetWhere()
		{
			return "";
		}

		protected void init_page_0(int SYS_INFO, string sort, string time_id)
		{
			// Sets up the state BindData needs: the sort, date lists, and a range starting at the
			// first date for GetWhere() and time_id. Unlike the button handlers, the initial end
			// is the current moment, not the end of today.
			set_hidden_value("sort", sort);
			set_label("BusinessName", get_information(SYS_INFO, "B_N"));
			DateTime dt1 = get_first_date(GetWhere(), time_id);
			DateTime dt2 = DateTime.Now; ;

			set_date_dropdownlist("DA3", "DA2", "DA1", 30);
			set_date("DA3", "DA2", "DA1", dt1);
			set_date_dropdownlist("DB3", "DB2", "DB1", 30);
			set_date("DB3", "DB2", "DB1", dt2);

			set_hidden_value("dt1", dt1.ToString());
			set_hidden_value("dt2", dt2.ToString());

			this.BindData();
		}
		protected void init_page_0(int SYS_INFO, string sort)
		{
			// Uses D_T as the date column.
			init_page_0(SYS_INFO, sort, "D_T");
		}
		//bind mouse over and mouse out
		public void Item_Bound(Object sender, DataGridItemEventArgs e)
		{
			// Only ordinary and alternating rows get the handlers. The previous colour is kept in
			// the script variable currentcolor, so mouseout restores it.
			switch (e.Item.ItemType)
			{

				case ListItemType.Header:
				case ListItemType.Footer:
					break;

				case ListItemType.Item:
				case ListItemType.AlternatingItem:

					e.Item.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
					e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
					break;
			}
		}
		public void Item_Bound_r(Object sender, DataGridItemEventArgs e)
		{
			// Every item but header and footer, including selected or edit items, gets a click
			// script. The link button must be the first control in the last cell, or the cast
			// throws. A click sets window.parent.returnValue to the JavaScript-encoded text of
			// cell 0 and closes the window.
			switch (e.Item.ItemType)
			{

				case ListItemType.Header:
				case ListItemType.Footer:
					break;

				default:
					int n = e.Item.Cells.Count;
					TableCell tc = e.Item.Cells[n - 1];
					LinkButton rb = (LinkButton)tc.Controls[0];
					rb.Attributes.Add("onclick", "javascript: window.parent.returnValue='" +
					HttpUtility.JavaScriptStringEncode(e.Item.Cells[0].Text) + "';window.close()");
					if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
					{
						e.Item.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
						e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
					}
					break;
			}
		}

		public void Item_Bound_r2(Object sender, DataGridItemEventArgs e)
		{
			switch (e.Item.ItemType)
			{

				case ListItemType.Header:
				case ListItemType.Footer:
					break;

				default:
					// Same as Item_Bound_r, but the link button is taken from cell 1.
					TableCell tc = e.Item.Cells[1];
					LinkButton rb = (LinkButton)tc.Controls[0];
					rb.Attributes.Add("onclick", "javascript: window.parent.returnValue='" +
					HttpUtility.JavaScriptStringEncode(e.Item.Cells[0].Text) + "';window.close()");
					if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
					{
						e.Item.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
						e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
					}
					break;
			}
		}

		private static string sql_text(string v)
		{
			// Doubles single quotes for use inside a quoted SQL literal, and null becomes empty;
			// for example a'b becomes a''b.
			return (v ?? "").Replace("'", "''");
		}

		protected void OnSubmitDiscussion(object s, EventArgs e)
		{
			OleDbConnection cnn = GetCnn();
			OleDbCommand cmd;
			string id = get_hidden_value("prj_id");
			// OleDb parameters are positional, so they are added in the order of the ? marks. For
			// insert the ID comes before the message; for update the message comes before the ID.
			DataRow dr = get_row("select * from VM_Discussion where ID='" + sql_text(id) + "'");
			if (dr != null)
				cmd = new OleDbCommand("update VM_Discussion set Message=? where ID=?", cnn);
			else
			{
				cmd = new OleDbCommand("insert into VM_Discussion (ID, Message) values (?,?)", cnn);
				cmd.Parameters.Add("", OleDbType.VarWChar).Value = id;
			}

			string txt = get_textbox("DiscussionMsg");
			// The message is stored HTML-encoded, and LoadDiscussion decodes it when reading back.
			cmd.Parameters.Add("", OleDbType.VarWChar).Value = HttpUtility.HtmlEncode(txt);
			if (dr != null)
				cmd.Parameters.Add("", OleDbType.VarWChar).Value = id ?? "";

			cnn.Open();
			cmd.ExecuteNonQuery();
			cnn.Close();
			set_label("MsgD", "Successfully submitted.");
			// Email goes out only for non-empty text. The subject joins the client host name, its
			// address and prj_id with spaces.
			if (txt != "")
			{
				string subject = Request.UserHostName + @" " + Request.UserHostAddress + @" " + get_hidden_value("prj_id");
				base_page.send_email(subject, txt);
			}			
		}

		protected void LoadDiscussion()
		{
			// Any failure, such as a non-string Message, is swallowed and leaves the textbox as it
			// was.
			try
			{
				set_label("MsgD", "");
				DataRow dr = get_row("select * from VM_Discussion where ID='" + sql_text(get_hidden_value("prj_id")) + "'");
				if (dr != null)
					set_textbox("DiscussionMsg", HttpUtility.HtmlDecode((string)dr["Message"]));
			}
			catch (Exception)
			{ }
		}
		/// <summary>
		/// Script written into the page. OnDelete switches the flag from 0 to 1 after deleting.
		/// </summary>
		protected string js_del = "<script>_vm_del=0;</script>";
	}
}
