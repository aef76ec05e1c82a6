/*
 * Builds date-filtered ledger tables for three list pages: all entries, payments only and receipts
 * only. GetWhere narrows the stored rows by PID and an optional keyword clause. bind_data then
 * parses each row's XML, keeps rows whose D_T falls inside the inclusive range, copies the fields
 * into a fresh table from TableFrame and fills the summary labels. detail_common1 supplies the
 * shared init_page, which starts this with SYS_INFO and a DDate-descending order.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;

namespace VmBudgetControl
{
	#region detail_common1
	public class detail_common1 : common0
	{
		override protected void init_page ()
		{
			// The sort text names the DDate column that each TableFrame defines.
			init_page_0 (SYS_INFO,"DDate DESC");
		}
    }
	#endregion

	#region detail_all
	public class detail_all : detail_common1
	{
		/// <summary>
		/// These column names are the keys bind_data writes; a name that is missing here makes the
		/// DataRow assignment throw.
		/// </summary>
		private DataTable TableFrame ()
		{
			// referring to the structure of original table
			DataTable dt = new DataTable();
			dt.Columns.Add("ID",Type.GetType("System.Int32"));    // ID
			dt.Columns.Add("DDate",Type.GetType("System.DateTime"));    // time
			dt.Columns.Add("Title",Type.GetType("System.String"));

			dt.Columns.Add("Project",Type.GetType("System.String"));
			dt.Columns.Add("Category",Type.GetType("System.String"));
			dt.Columns.Add("AmountR",Type.GetType("System.Double"));
			dt.Columns.Add("AmountP",Type.GetType("System.Double"));
			dt.Columns.Add("Other",Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Works on the rows GetWhere selected; dt1 and dt2 bound the D_T date inclusively at both
		/// ends.
		/// </summary>
		override protected DataTable bind_data (DataTable dt,DateTime dt1,DateTime dt2)
		{
			double TotalR = 0;
			double TotalP = 0;
			double CurrentAmount;

			DataTable dt_out = TableFrame ();
			for (int i=0;i<dt.Rows.Count;++i)
			{
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				// D_T holds text written by ToLongDateString when the entry was saved;
				// DateTime.Parse reads it back under the current culture and throws if it cannot,
				// which ends the whole bind.
				DateTime dt_i = DateTime.Parse(GetItem(doc,"D_T"));
				if (dt_i >= dt1 && dt_i <= dt2)
				{
					DataRow dr = dt_out.NewRow ();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"] = dt.Rows[i]["Title"];

					dr["Project"] = GetItem(doc,"P_J");
					dr["Category"] = GetItem(doc,"C_A");
					CurrentAmount = 0;
					try
					{
						// An unparsable amount counts as 0, in the row and in the totals.
						CurrentAmount = double.Parse(GetItem(doc,"A_M"));
					}
					catch(Exception)
					{}
					// Each row fills only the amount column for its PID; the other stays DBNull,
					// and a row whose PID matches neither constant is still listed with both
					// empty.
					if ((int)dt.Rows[i]["PID"] == BGC_RECV)
						dr["AmountR"] = CurrentAmount;
					if ((int)dt.Rows[i]["PID"] == BGC_PAYM)
						dr["AmountP"] = CurrentAmount;
					dr["Other"] = GetItem(doc,"O_I");

					if ((int)dt.Rows[i]["PID"] == BGC_RECV)
						TotalR += CurrentAmount;
					if ((int)dt.Rows[i]["PID"] == BGC_PAYM)
						TotalP += CurrentAmount;

					dt_out.Rows.Add(dr);
				}
			}

			// Labels are set even when no row matched, and the totals then show 0.00 for the
			// range.
			set_label_value ("StartDate",dt1.ToString("d"));
			set_label_value ("EndDate",dt2.ToString("d"));
			set_label_value ("TotalR",TotalR.ToString("F2"));
			set_label_value ("TotalP",TotalP.ToString("F2"));
			// Balance is receipts minus payments, e.g. TotalR 150.5 and TotalP 40.25 show 110.25;
			// F2 rounds to two decimals.
			set_label_value ("TotalB",(TotalR-TotalP).ToString("F2"));

			return dt_out;
		}

		override protected string GetWhere ()
		{
			// PIDs 101200 and 101201 appear here as literals, the same values that detail_receipt
			// and detail_payment each filter on alone.
			string out_str = "where (PID=101200 OR PID=101201)";

			string key_str = keyword_sql (get_textbox("Keyword")); 
			// keyword_sql's text is appended straight after " AND" with no space added; an empty
			// result leaves only the PID filter.
			if (key_str != "")
				return out_str + " AND" + key_str;
			else
				return out_str;
		}

    }
	#endregion

	#region detail_payment
	public class detail_payment : detail_common1
	{
		private DataTable TableFrame ()
		{
			// referring to the structure of original table
			DataTable dt = new DataTable();
			dt.Columns.Add("ID",Type.GetType("System.Int32"));    // ID
			dt.Columns.Add("DDate",Type.GetType("System.DateTime"));    // time
			dt.Columns.Add("Title",Type.GetType("System.String"));
			
			dt.Columns.Add("Project",Type.GetType("System.String"));
            dt.Columns.Add("Category",Type.GetType("System.String"));
			dt.Columns.Add("Amount",Type.GetType("System.Double"));
			dt.Columns.Add("Other",Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Same filter and copy as detail_all.bind_data, but every kept row's amount goes into one
		/// Amount column and one Total, since GetWhere already limits the rows to a single PID.
		/// </summary>
		override protected DataTable bind_data (DataTable dt,DateTime dt1,DateTime dt2)
		{
			double Total = 0;
			double CurrentAmount;

			DataTable dt_out = TableFrame ();
			for (int i=0;i<dt.Rows.Count;++i)
			{
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				DateTime dt_i = DateTime.Parse(GetItem(doc,"D_T"));
				if (dt_i >= dt1 && dt_i <= dt2)
				{
					DataRow dr = dt_out.NewRow ();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"] = dt.Rows[i]["Title"];
					
					dr["Project"] = GetItem(doc,"P_J");
					dr["Category"] = GetItem(doc,"C_A");
					CurrentAmount = 0;
					try
					{
						// A missing or non-numeric A_M leaves the row's Amount, and its share of
						// Total, at 0.
						CurrentAmount = double.Parse(GetItem(doc,"A_M"));
					}
					catch(Exception)
					{}
					dr["Amount"] = CurrentAmount;
					dr["Other"] = GetItem(doc,"O_I");

					Total += CurrentAmount;

					dt_out.Rows.Add(dr);
				}
			}

			set_label_value ("StartDate",dt1.ToString("d"));
			set_label_value ("EndDate",dt2.ToString("d"));
			// F2 output, e.g. a Total of 1234.567 shows as 1234.57 with the culture's decimal
			// separator.
			set_label_value ("TotalAmount",Total.ToString("F2"));

			return dt_out;
		}

		override protected string GetWhere ()
		{
			string out_str = "where (PID=101201)";

			string key_str = keyword_sql (get_textbox("Keyword")); 
			if (key_str != "")
				return out_str + " AND" + key_str;
			else
				return out_str;
		}
    }
	#endregion

	#region detail_receipt
	public class detail_receipt : detail_common1
	{
		private DataTable TableFrame ()
		{
			// referring to the structure of original table
			DataTable dt = new DataTable();
			dt.Columns.Add("ID",Type.GetType("System.Int32"));    // ID
			dt.Columns.Add("DDate",Type.GetType("System.DateTime"));    // time
			dt.Columns.Add("Title",Type.GetType("System.String"));
			
			dt.Columns.Add("Project",Type.GetType("System.String"));
			dt.Columns.Add("Category",Type.GetType("System.String"));
			dt.Columns.Add("Amount",Type.GetType("System.Double"));
			dt.Columns.Add("Other",Type.GetType("System.String"));
			return dt;
		}

		/// <summary>
		/// Mirrors detail_payment.bind_data; only the PID chosen in GetWhere differs.
		/// </summary>
		override protected DataTable bind_data (DataTable dt,DateTime dt1,DateTime dt2)
		{
			double Total = 0;
			double CurrentAmount;

			DataTable dt_out = TableFrame ();
			for (int i=0;i<dt.Rows.Count;++i)
			{
				XmlDocument doc = get_xml_information(dt.Rows[i]);
				DateTime dt_i = DateTime.Parse(GetItem(doc,"D_T"));
				if (dt_i >= dt1 && dt_i <= dt2)
				{
					DataRow dr = dt_out.NewRow ();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"] = dt.Rows[i]["Title"];
					
					dr["Project"] = GetItem(doc,"P_J");
					dr["Category"] = GetItem(doc,"C_A");
					CurrentAmount = 0;
					try
					{
						CurrentAmount = double.Parse(GetItem(doc,"A_M"));
					}
					catch(Exception)
					{}
					dr["Amount"] = CurrentAmount;
					dr["Other"] = GetItem(doc,"O_I");

					Total += CurrentAmount;

					dt_out.Rows.Add(dr);
				}
			}

			set_label_value ("StartDate",dt1.ToString("d"));
			set_label_value ("EndDate",dt2.ToString("d"));
			set_label_value ("TotalAmount",Total.ToString("F2"));

			return dt_out;
		}

		override protected string GetWhere ()
		{
			// Limits the rows to PID 101200; the keyword clause is joined the same way as on the
			// other detail pages.
			string out_str = "where (PID=101200)";

			string key_str = keyword_sql (get_textbox("Keyword")); 
			if (key_str != "")
				return out_str + " AND" + key_str;
			else
				return out_str;
		}
    }
	#endregion
}
