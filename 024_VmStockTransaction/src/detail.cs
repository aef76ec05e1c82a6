/*
 * Turns stored buy and sell records into reports for a date range and into a per-symbol holdings
 * view. Each bind_data override reads every row's XML, parses date, price, quantity and expense,
 * copies the rows into a fresh table from TableFrame and sets summary labels. GetWhere supplies
 * the PID filter and any keyword clause for the select. detail_all makes buy prices negative so
 * buys and sells net against each other. detail_buy adds expenses to cost, and detail_sell
 * subtracts them from proceeds. onhand groups all records by symbol and keeps only those whose net
 * quantity is not zero.
 */
using System;
using System.Data;
using System.Xml;
using IXRANEX;

namespace VmStockTransaction {
	public class detail_common1 : common0 {
		protected override void init_page() {
			// All three date-range reports share this set-up and pass DDate, a column that each of
			// their TableFrame methods defines.
			init_page_0(SYS_INFO, "DDate");
		}
	}
	
	public class detail_all : detail_common1 {
		/// <summary>
		/// The column names must match those bind_data writes, because indexing a DataRow by a name
		/// the table lacks throws.
		/// </summary>
		private DataTable TableFrame() {
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", 			System.Type.GetType("System.Int32"));
			dt.Columns.Add("DDate", 		System.Type.GetType("System.DateTime"));
			dt.Columns.Add("Symbol", 		System.Type.GetType("System.String"));
			dt.Columns.Add("SName", 		System.Type.GetType("System.String"));
			dt.Columns.Add("Price", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Quantity", 		System.Type.GetType("System.Int32"));
			dt.Columns.Add("Expenses", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Sum", 			System.Type.GetType("System.Double"));
			dt.Columns.Add("Other",		 	System.Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Keeps rows whose D_T falls within dt1 to dt2, both ends included, and totals buys and
		/// sells apart before netting them.
		/// </summary>
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
			double sum1 = 0;	//Buying
			double sum2 = 0;	//Selling
			double sum = 0;

			DataTable newDT = TableFrame();
			for (int i = 0; i < dt.Rows.Count; i++) {
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				
				// A D_T that DateTime.Parse cannot read throws out of the method, whereas
				// unparsable price, quantity and expense values fall back to 0.
				DateTime t = DateTime.Parse(GetItem(doc, "D_T"));
				if ((t >= dt1) && (t <= dt2)) {
					DataRow dr = newDT.NewRow();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
					dr["Symbol"] = GetItem(doc, "S_Y");
					dr["SName"] = GetItem(doc, "S_T");
					dr["Other"] = GetItem(doc, "O_I");
					// If PID matches neither STO_DBUY nor STO_DSEL, Price stays unset and p stays
					// 0, so Sum is minus the expense and the row is left out of both totals.
					double p = 0;
					if ((int)dt.Rows[i]["PID"] == STO_DBUY) {
						// Buy prices are negated so Sum is cash out: price 10, quantity 5 and
						// expense 2 give -10*5 - 2 = -52.
						try { p = -double.Parse(GetItem(doc, "P_R"));
						} catch (Exception e) {}
						dr["Price"] = p; 	//negative
						}
					if ((int)dt.Rows[i]["PID"] == STO_DSEL) {
						try { p = double.Parse(GetItem(doc, "P_R"));
						} catch (Exception e) {}
						dr["Price"] = p;
						}
					
					double e1 = 0;
					try { e1 = double.Parse(GetItem(doc, "E_X"));
					} catch (Exception e) {}
					dr["Expenses"] = e1;	//positive
					int q = 0;
					try { q = int.Parse(GetItem(doc, "Q_U"));
					} catch (Exception e) {}
					// An unparsable quantity is shown and counted as 0.
					dr["Quantity"] = q;
					// The expense is subtracted on both sides; a sale at 12 × 5 with expense 2
					// gives 58.
					dr["Sum"] = p*q - e1;
					if ((int)dt.Rows[i]["PID"] == STO_DBUY) // Buying
						sum1 += p*q - e1;
					if ((int)dt.Rows[i]["PID"] == STO_DSEL) // Selling
						sum2 += p*q - e1;
					newDT.Rows.Add(dr);
				}
			}

			// The buy sum is already negative, so adding gives the net; for example, -52 + 58 = 6.
			sum = sum2 + sum1;
			
			// "d" formats with the current culture's short date pattern.
			set_label_value("StartDate", dt1.ToString("d"));
			set_label_value("EndDate", dt2.ToString("d"));
			set_label_value("Buying", sum1.ToString("F2"));
			set_label_value("Selling", sum2.ToString("F2"));
			set_label_value("Total", sum.ToString("F2"));
			
			return newDT;
		}
		
		protected override string GetWhere() {
			// When keyword_sql returns text, it is appended straight after " AND" with no space
			// added, so that text must begin with its own separator.
			string where = "where (PID=100700 OR PID=100701)";
			string keyword = keyword_sql(get_textbox("Keyword"));
			if (keyword != "")
				return where + " AND" + keyword;
			return where;
		}
	}

	public class detail_buy : detail_common1 {
		private DataTable TableFrame() {
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", 			System.Type.GetType("System.Int32"));
			dt.Columns.Add("DDate", 		System.Type.GetType("System.DateTime"));
			dt.Columns.Add("Symbol", 		System.Type.GetType("System.String"));
			dt.Columns.Add("SName", 		System.Type.GetType("System.String"));
			dt.Columns.Add("Price", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Quantity", 		System.Type.GetType("System.Int32"));
			dt.Columns.Add("Expenses", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Sum", 			System.Type.GetType("System.Double"));
			dt.Columns.Add("Other",		 	System.Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Prices stay positive and expenses are added, so Sum is total cost: 10*5 + 2 = 52.
		/// </summary>
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
			double sum = 0;

			DataTable newDT = TableFrame();
			for (int i = 0; i < dt.Rows.Count; i++) {
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				
				DateTime t = DateTime.Parse(GetItem(doc, "D_T"));
				if ((t >= dt1) && (t <= dt2)) {
					DataRow dr = newDT.NewRow();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = DateTime.Parse(GetItem(doc, "D_T"));
					dr["Symbol"] = GetItem(doc, "S_Y");
					dr["SName"] = GetItem(doc, "S_T");
					dr["Other"] = GetItem(doc, "O_I");
					double p = 0;
					try { p = double.Parse(GetItem(doc, "P_R"));
					} catch (Exception e) {}
					dr["Price"] = p;
					
					double e1 = 0;
					try { e1 = double.Parse(GetItem(doc, "E_X"));
					} catch (Exception e) {}
					dr["Expenses"] = e1;	//positive
					int q = 0;
					try { q = int.Parse(GetItem(doc, "Q_U"));
					} catch (Exception e) {}
					// An unparsable quantity is shown and counted as 0.
					dr["Quantity"] = q;
					dr["Sum"] = p*q + e1;
					sum += p*q + e1;
					newDT.Rows.Add(dr);
				}
			}
			
			set_label_value("StartDate", dt1.ToString("d"));
			set_label_value("EndDate", dt2.ToString("d"));
			set_label_value("Total", sum.ToString("F2"));
			
			return newDT;
		}
		
		/// <summary>
		/// Selects only PID 100700 rows, plus any keyword clause.
		/// </summary>
		protected override string GetWhere() {
			string where = "where (PID=100700)";
			string keyword = keyword_sql(get_textbox("Keyword"));
			if (keyword != "")
				return where + " AND" + keyword;
			return where;
		}
	}
	
	public class detail_sell : detail_common1 {
		private DataTable TableFrame() {
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", 			System.Type.GetType("System.Int32"));
			dt.Columns.Add("DDate", 		System.Type.GetType("System.DateTime"));
			dt.Columns.Add("Symbol", 		System.Type.GetType("System.String"));
			dt.Columns.Add("SName", 		System.Type.GetType("System.String"));
			dt.Columns.Add("Price", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Quantity", 		System.Type.GetType("System.Int32"));
			dt.Columns.Add("Expenses", 		System.Type.GetType("System.Double"));
			dt.Columns.Add("Sum", 			System.Type.GetType("System.Double"));
			dt.Columns.Add("Other",		 	System.Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Sum is net proceeds, with the expense subtracted: 12*5 - 2 = 58.
		/// </summary>
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
			double sum = 0;

			DataTable newDT = TableFrame();
			for (int i = 0; i < dt.Rows.Count; i++) {
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				
				DateTime t = DateTime.Parse(GetItem(doc, "D_T"));
				if ((t >= dt1) && (t <= dt2)) {
					DataRow dr = newDT.NewRow();
					dr["ID"] = dt.Rows[i]["ID"];
					// Reuses the date already parsed for the range check instead of parsing D_T a
					// second time.
					dr["DDate"] = t;
					dr["Symbol"] = GetItem(doc, "S_Y");
					dr["SName"] = GetItem(doc, "S_T");
					dr["Other"] = GetItem(doc, "O_I");
					double p = 0;
					try { p = double.Parse(GetItem(doc, "P_R"));
					} catch (Exception e) {}
					dr["Price"] = p;
					
					double e1 = 0;
					try { e1 = double.Parse(GetItem(doc, "E_X"));
					} catch (Exception e) {}
					dr["Expenses"] = e1;	//positive
					int q = 0;
					try { q = int.Parse(GetItem(doc, "Q_U"));
					} catch (Exception e) {}
					// An unparsable quantity is shown and counted as 0.
					dr["Quantity"] = q;
					dr["Sum"] = p*q - e1;
					sum += p*q - e1;
					newDT.Rows.Add(dr);
				}
			}
			
			set_label_value("StartDate", dt1.ToString("d"));
			set_label_value("EndDate", dt2.ToString("d"));
			set_label_value("Total", sum.ToString("F2"));
			
			return newDT;
		}
		
		protected override string GetWhere() {
			// Selects only PID 100701 rows, plus any keyword clause.
			string where = "where (PID=100701)";
			string keyword = keyword_sql(get_textbox("Keyword"));
			if (keyword != "")
				return where + " AND" + keyword;
			return where;
		}
	}
	
	/// <summary>
	/// Shows net holdings per symbol across all buy and sell records, whatever their dates.
	/// </summary>
	public class onhand : common0 {
		protected override void init_page() {		
			// The default sort on SName is stored before the first bind, which reads it back.
			set_hidden_value("sort", "SName");
			set_label("BusinessName", get_information(SYS_INFO, "B_N"));
			BindData();
		}

		protected override void BindData() {
			DataTable dt1 = get_table("select * from " + TableName() + " " + GetWhere());
			if (dt1 != null) {
				System.Web.UI.WebControls.DataGrid grid = (System.Web.UI.WebControls.DataGrid)FindControl("grid");
					
				// Both bounds are DateTime.Now only to fill the signature; onhand's bind_data
				// never reads them.
				DataTable dt = bind_data(dt1, DateTime.Now, DateTime.Now);
				
				dt.DefaultView.Sort = get_hidden_value("sort");

				// Paging is turned on only when the rows exceed one grid page.
				if (dt.Rows.Count > grid.PageSize) {
					grid.AllowPaging = true;
				} else {
					grid.AllowPaging = false;
				}

				grid.DataSource = dt;
				HideEdit(grid);

				grid.DataBind();
			}
		}

		/// <summary>
		/// Rows are per-symbol aggregates, so there are no date, price or expense columns, and ID
		/// is never filled.
		/// </summary>
		private DataTable TableFrame() {
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", 			System.Type.GetType("System.Int32"));
			dt.Columns.Add("Symbol", 		System.Type.GetType("System.String"));
			dt.Columns.Add("SName", 		System.Type.GetType("System.String"));
			dt.Columns.Add("Quantity", 		System.Type.GetType("System.Int32"));
			dt.Columns.Add("Sum", 			System.Type.GetType("System.Double"));
			dt.Columns.Add("Other",		 	System.Type.GetType("System.String"));
			return dt;
		}

		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
			// These are parallel lists indexed by the order in which each symbol is first seen;
			// one index refers to the same symbol in every list.
			System.Collections.Specialized.StringCollection symbol = 
				new System.Collections.Specialized.StringCollection();
			System.Collections.Specialized.StringCollection sname = 
				new System.Collections.Specialized.StringCollection();
			System.Collections.Specialized.StringCollection other = 
				new System.Collections.Specialized.StringCollection();
			System.Collections.ArrayList sum = new System.Collections.ArrayList();
			System.Collections.ArrayList q = new System.Collections.ArrayList();

			DataTable newDT = TableFrame();
			for (int i = 0; i < dt.Rows.Count; i++) {
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				
					double p = 0;
					try { p = double.Parse(GetItem(doc, "P_R"));
					} catch (Exception e) {}
					double e1 = 0;
					try { e1 = double.Parse(GetItem(doc, "E_X"));
					} catch (Exception e) {}
					int n1 = 0;
					try { n1 = int.Parse(GetItem(doc, "Q_U"));
					} catch (Exception e) {}
					// Sells negate the quantity, so buying 5 and selling 3 leaves 2 held.
					if ((int)dt.Rows[i]["PID"] == STO_DSEL) n1 = -n1;	//Selling 	//Buying * 1 + Selling * (-1)
					// The expense is added for both sides: a buy of 10*5 + 2 gives 52, a sell of
					// 12*(-3) + 1 gives -35, and the net is 17.
					double n3 = p*n1 + e1;
					string s1 = GetItem(doc, "S_Y");
					// Symbols are matched by exact, case-sensitive string equality, and the name
					// and other info come from the first record seen for each symbol.
					if (!symbol.Contains(s1)) {
						symbol.Add(s1);
						sname.Add(GetItem(doc, "S_T"));
						other.Add(GetItem(doc, "O_I"));
						sum.Add(n3);
						q.Add(n1);
					} else {
						int i1 = symbol.IndexOf(s1);
						// The stored values are boxed, so each is unboxed, added to and stored
						// again.
						q[i1] = (int)q[i1] + n1;
						sum[i1] = (double)sum[i1] + n3;
					 }
			}
			double total = 0;
			for (int i = 0; i < symbol.Count; i++) {
				int n1 = (int)q[i];
				
				// Symbols with a net quantity of zero are dropped and left out of Total, even if
				// their Sum is not zero.
				if (n1 != 0) {
					DataRow dr = newDT.NewRow();
					dr["Symbol"] = symbol[i];
					dr["SName"] = sname[i];
					dr["Other"] = other[i];
					dr["Quantity"] = q[i];
					dr["Sum"] = sum[i];
					
					newDT.Rows.Add(dr);
					
					total += (double)sum[i];
				}
			}
			
			set_label_value("Total", total.ToString("F2"));
			
			return newDT;
		}
		
		protected override string GetWhere() {
			string where = "where (PID=100700 OR PID=100701)";
			string keyword = keyword_sql(get_textbox("Keyword"));
			if (keyword != "")
				return where + " AND" + keyword;
			return where;
		}
	}
}
