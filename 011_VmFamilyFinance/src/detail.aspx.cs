/*
 * Lists income and expense entries inside a date range in three forms: both kinds, income only, or
 * expense only. In each class, GetWhere picks source rows by PID plus an optional keyword.
 * bind_data parses each row's XML information, copies entries dated inside the range into a fresh
 * table built by TableFrame, and writes the range and sums to labels. detail_common1 passes the
 * ordering "DDate DESC" to init_page_0, so dates run newest first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace VmFamilyFinance
{
	public class detail_common1 : common0
	{
		protected override void init_page()
		{
			init_page_0(SYS_INFO,"DDate DESC");
		}
	}
	public class detail_all : detail_common1
	{
		private DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add(new DataColumn("ID",Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("DDate", Type.GetType("System.DateTime")));
			dt.Columns.Add(new DataColumn("Title", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Category", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("SubCategory", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Income", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Expense", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Other", Type.GetType("System.String")));
			return dt;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,total_e=0,total=0,amount;
			DataTable dtx=TableFrame();
			// A new row is made for every source row, but only in-range rows are added; the rest
			// are dropped.
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				// D_T has no try block, unlike the amounts, so a missing or unparsable date throws
				// out of bind_data.
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				// Both bounds are inclusive. D_T holds only a long date string, so it parses to
				// midnight, and an entry dated on dt2's own day passes when dt2 is also midnight.
				if(dt0>=dt1 && dt0<=dt2){
					dr["ID"]=dt.Rows[i]["ID"];
					dr["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"]=dt.Rows[i]["Title"];
					dr["Category"]=GetItem(doc,"C_A");
					dr["SubCategory"]=GetItem(doc,"S_C");
					
					dr["Other"]=GetItem(doc,"O_I");
					amount=0;
					// A row whose PID matches neither constant keeps DBNull in both Income and
					// Expense and adds nothing to either sum.
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						// An empty or non-numeric I_N is swallowed and counts as 0, but the row is
						// still listed.
						try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
						dr["Income"]=amount;total_i+=amount;}
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
						dr["Expense"]=amount;total_e+=amount;}
					
					dtx.Rows.Add(dr);
				}
			}
			// Net is income minus expense: 1200.00 in and 450.50 out gives 749.50.
			total=total_i-total_e;
			
			// The "d" short date and "F2" formats follow the current culture.
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			set_label_value("Income",total_i.ToString("F2"));
			set_label_value("Expense",total_e.ToString("F2"));
			set_label_value("Total",total.ToString("F2"));
			return dtx;	
		}
		protected override string GetWhere()
		{
			// The keyword text is joined straight after " AND", with nothing added between them.
			string s="where (PID=100200 OR PID=100201)";
			string keyword=keyword_sql(get_textbox("Keyword"));
            if(keyword!="")return s+" AND"+keyword;
            return s;
		}
	}
	public class detail_income : detail_common1
	{
		private DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			// The columns must match the names that bind_data writes. This table has no Expense
			// column.
			dt.Columns.Add(new DataColumn("ID",Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("DDate", Type.GetType("System.DateTime")));
			dt.Columns.Add(new DataColumn("Title", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Category", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("SubCategory", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Income", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Other", Type.GetType("System.String")));
			return dt;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,amount;
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					dr["ID"]=dt.Rows[i]["ID"];
					dr["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"]=dt.Rows[i]["Title"];
					dr["Category"]=GetItem(doc,"C_A");
					dr["SubCategory"]=GetItem(doc,"S_C");
					
					dr["Other"]=GetItem(doc,"O_I");
					amount=0;
					// There is no PID test here, unlike detail_all: every in-range row is read
					// through its I_N field.
					try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
					dr["Income"]=amount;
					total_i+=amount;
					dtx.Rows.Add(dr);
				}
			}
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			// One Amount label replaces the separate Income, Expense and Total labels.
			set_label_value("Amount",total_i.ToString("F2"));
			
			return dtx;	
		}
		protected override string GetWhere()
		{
			string s="where (PID=100200)";
			string keyword=keyword_sql(get_textbox("Keyword"));
            if(keyword!="")return s+" AND"+keyword;
            return s;
		}
	}
	public class detail_expense : detail_common1
	{
		private DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			// Same shape as the income table, with Expense in place of Income.
			dt.Columns.Add(new DataColumn("ID",Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("DDate", Type.GetType("System.DateTime")));
			dt.Columns.Add(new DataColumn("Title", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Category", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("SubCategory", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Expense", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Other", Type.GetType("System.String")));
			return dt;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_e=0,amount;
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					dr["ID"]=dt.Rows[i]["ID"];
					dr["DDate"]=DateTime.Parse(GetItem(doc,"D_T"));
					dr["Title"]=dt.Rows[i]["Title"];
					dr["Category"]=GetItem(doc,"C_A");
					dr["SubCategory"]=GetItem(doc,"S_C");
					
					dr["Other"]=GetItem(doc,"O_I");
					amount=0;
					// Every in-range row is read through E_X, and a parse failure counts as 0.
					try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
					dr["Expense"]=amount;
					total_e+=amount;
					
					dtx.Rows.Add(dr);
				}
			}
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			set_label_value("Amount",total_e.ToString("F2"));
			
			return dtx;	
		}
		protected override string GetWhere()
		{
			string s="where (PID=100201)";
			string keyword=keyword_sql(get_textbox("Keyword"));
            if(keyword!="")return s+" AND"+keyword;
            return s;
		}
	}
}
