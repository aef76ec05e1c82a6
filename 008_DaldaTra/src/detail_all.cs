/*
 * Builds a detail report of receipts and payments in a date range. GetWhere selects rows with
 * either of two fixed PIDs, narrowed by the keyword. bind_data keeps rows dated from dt1 to dt2,
 * copies their fields into the grid table, adds up amounts, tax and private shares, and writes the
 * totals and balances to labels.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using IXRANEX;

namespace DaldaTra {
	 public class detail_all : detail_common1 {

		private DataTable TableFrame() {
			DataTable fdt=new DataTable();
			fdt.Columns.Add("ID", Type.GetType("System.Int32"));
			fdt.Columns.Add("DDate", Type.GetType("System.DateTime"));
			fdt.Columns.Add("Title", Type.GetType("System.String"));
			fdt.Columns.Add("Category", Type.GetType("System.String"));
			fdt.Columns.Add("TaxCategory", Type.GetType("System.String"));
			fdt.Columns.Add("Other", Type.GetType("System.String"));
			fdt.Columns.Add("Receipt", Type.GetType("System.String"));
			fdt.Columns.Add("Payment", Type.GetType("System.String"));
			fdt.Columns.Add("Tax", Type.GetType("System.String"));
			fdt.Columns.Add("Private", Type.GetType("System.Double"));
			return fdt;
		}

		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2) {
			double TotalR=0, TotalP=0, PrivateR=0, PrivateP=0;
			double TotalRT=0, TotalPT=0, PrivateRT=0, PrivateT=0;
			double d;
			DataTable fdt=TableFrame();
			int j=0;
			for(int i=0; i<dt.Rows.Count; i++) {
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt_p=DateTime.Parse(GetItem(doc, "D_T"));
				// Both ends of the range are inclusive. A D_T that cannot be parsed throws out of
				// bind_data.
				if(dt_p<dt1 || dt_p>dt2) continue;
				DataRow dr=fdt.NewRow();
				dr["ID"]=dt.Rows[i]["ID"];
				dr["DDate"]=DateTime.Parse(GetItem(doc, "D_T"));
				dr["Title"]=dt.Rows[i]["Title"];
				// The payment category is used when present, otherwise the receipt category.
				dr["Category"]=GetItem(doc, "P_C")!="" ? GetItem(doc, "P_C") : GetItem(doc, "R_C");
				dr["TaxCategory"]=GetItem(doc, "G_C");
				dr["Receipt"]=GetItem(doc, "R_A");
				dr["Payment"]=GetItem(doc, "P_A");
				dr["Tax"]=GetItem(doc, "G_A");
				dr["Private"]=0;
				try {
					// P_U is a percentage stored as a fraction, so 25 becomes 0.25. Unreadable
					// text leaves 0.
					dr["Private"]=Double.Parse(GetItem(doc, "P_U"))/100;
				}
				catch(Exception ex){}
				dr["Other"]=GetItem(doc, "O_I");
				// Each parse falls back to 0, so blank or bad fields add nothing to the totals.
				d=0;
				try {
					d=Double.Parse(GetItem(doc, "G_A"));
				}
				catch(Exception ex){}
				// Tax is split by PID into receipt and payment totals; rows with other PIDs add no
				// tax.
				if((int)dt.Rows[i]["PID"]==BSF_RECV) TotalRT+=d;
				if((int)dt.Rows[i]["PID"]==BSF_PAYM) TotalPT+=d;

				d=0;
				try {
					d=Double.Parse(GetItem(doc, "R_A"));
				}
				catch(Exception ex){}
				// TotalR and TotalP add up every kept row whatever its PID; a row without the
				// field adds 0.
				TotalR+=d;
				d=0;
				try {
					d=Double.Parse(GetItem(doc, "P_A"));
				}
				catch(Exception ex){}
				TotalP+=d;

				if((int)dt.Rows[i]["PID"]==BSF_PAYM) {
					double p=0;
					try {
						p=Double.Parse(GetItem(doc, "P_U"));
					}
					catch(Exception ex){}
					d=0;
					try {
						d=Double.Parse(GetItem(doc, "P_A"));
					}
					catch(Exception ex){}
					// The private part of a payment is its amount times P_U/100, so 200 at 25 adds
					// 50. Its tax is handled the same way.
					PrivateP+=d*p/100;
					d=0;
					try {
						d=Double.Parse(GetItem(doc, "G_A"));
					}
					catch(Exception ex){}
					PrivateT+=d*p/100;
				}
				fdt.Rows.Add(dr);
				j++;
			}
			set_label_value("TotalRecords", j.ToString());
			set_label_value("StartDate", dt1.ToString("d"));
			set_label_value("EndDate", dt2.ToString("d"));
			set_label_value("TotalR", TotalR.ToString("F2"));
			set_label_value("TotalP", TotalP.ToString("F2"));
			set_label_value("TotalPri1", PrivateP.ToString("F2"));
			// For example, receipts 1000, payments 600 and private 50 give a balance of 450.00.
			set_label_value("TotalB", (TotalR-TotalP+PrivateP).ToString("F2"));
			set_label_value("TaxR", TotalRT.ToString("F2"));
			set_label_value("TaxP", TotalPT.ToString("F2"));
			set_label_value("TotalPri2", PrivateT.ToString("F2"));
			set_label_value("TaxB", (TotalRT-TotalPT+PrivateT).ToString("F2"));

			// Both balances are rounded to two decimals before subtracting, so LastB matches the
			// shown figures: 450.00 less 40.91 gives 409.09.
			set_label_value("LastB", (double.Parse((TotalR-TotalP+PrivateP).ToString("F2"))-double.Parse((TotalRT-TotalPT+PrivateT).ToString("F2"))).ToString("F2"));
			return fdt;
		}

		protected override string GetWhere() {
			string sql="where (PID=100100 OR PID=100101)";
			string keyword=keyword_sql(get_textbox("Keyword"));
			if(keyword!="") return sql+" AND"+keyword;
			else return sql;
		}
	}
}
