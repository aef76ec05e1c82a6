/*
 * Sums income and expense per calendar month over a date range, plus overall totals. bind_data
 * reduces each entry's date to the first of its month and keeps three parallel lists: the months,
 * their income sums and their expense sums. It then copies these into a DDate/Income/Expense
 * table. GetWhere picks both PIDs plus basic_sql, and init_page_0 gets "DDate" as the ordering.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace VmFamilyFinance
{
	public class statistics_monthly : common0
	{
		protected override void init_page()
		{
			init_page_0(SYS_INFO,"DDate");
		}
		protected DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add(new DataColumn("DDate", Type.GetType("System.DateTime")));
			dt.Columns.Add(new DataColumn("Income", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Expense", Type.GetType("System.Double")));
			return dt;
		}
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			// The range start goes through cut_days before both the comparison and the StartDate
			// label.
			dt1=cut_days(dt1);

			double total_i=0,total_e=0,total=0,amount;
			ArrayList month_arrayList=new ArrayList();
			ArrayList i_arrayList=new ArrayList();
			ArrayList e_arrayList=new ArrayList();
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				// An entry on day 17 becomes day 1 of the same month, so entries are compared and
				// grouped by month.
				DateTime dtf=new DateTime(dt0.Year,dt0.Month,1);
				// Only the month start is tested against dt2. If dt2 falls on day 10, an entry on
				// day 25 of that month still counts.
				if(dtf>=dt1 && dtf<=dt2){
					
					// A new month gets zero slots in both sum lists, keeping all three lists on
					// the same index. DateTime compares by value, so Contains finds months already
					// seen.
					if(!month_arrayList.Contains(dtf)){
						month_arrayList.Add(dtf);
						i_arrayList.Add((double)0);
						e_arrayList.Add((double)0);
					}
					
					
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						int ind=month_arrayList.IndexOf(dtf);
						double a=(double)i_arrayList[ind];
						amount=0;
						try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
						i_arrayList[ind]=a+amount;
					}
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						int ind=month_arrayList.IndexOf(dtf);
						double a=(double)e_arrayList[ind];
						amount=0;
						try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
						e_arrayList[ind]=a+amount;
					}

					// The totals are parsed again from the same fields, so total_i and total_e
					// equal the column sums.
					amount=0;
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
						total_i+=amount;}
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
						total_e+=amount;}
				}
			}
			// Months come out in the order they are first met in dt; nothing here sorts them.
			for (int i=0;i<month_arrayList.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				dr["DDate"]=month_arrayList[i];
				dr["Income"]=i_arrayList[i];
				dr["Expense"]=e_arrayList[i];
				dtx.Rows.Add(dr);
			}
			total=total_i-total_e;
			
			// The "y" format shows the month and year, following the culture.
			set_label_value("StartDate",dt1.ToString("y"));
			set_label_value("EndDate",dt2.ToString("y"));
			set_label_value("Income",total_i.ToString("F2"));
			set_label_value("Expense",total_e.ToString("F2"));
			set_label_value("Total",total.ToString("F2"));
			return dtx;	
		}
		protected override void HideEdit(DataGrid grid)
		{
		}
		protected override string GetWhere()
		{
			return " where (PID=100200 OR PID=100201) AND "+basic_sql();
		}
	}
}
