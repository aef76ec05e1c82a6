/*
 * Breaks income or expense over a date range down by category or subcategory. statistics_common1
 * orders rows by Category and fixes the output shape. Each of four subclasses selects rows by PID
 * plus basic_sql in GetWhere. Its bind_data groups in-range entries by C_A or S_C, sums each
 * group's amount, and turns each sum into a percentage of the grand total. Every subclass
 * overrides HideEdit with an empty body, so the base version doesn't run.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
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
	public class statistics_common1 : common0
	{
		protected override void init_page()
		{
			init_page_0(SYS_INFO,"Category");
		}
		/// <summary>
		/// The ID column is never filled by the bind_data methods here, so it stays DBNull.
		/// </summary>
		virtual protected DataTable TableFrame()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add(new DataColumn("ID",Type.GetType("System.Int32")));
			dt.Columns.Add(new DataColumn("Category", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("Sum", Type.GetType("System.Double")));
			dt.Columns.Add(new DataColumn("Percentage", Type.GetType("System.Double")));
			return dt;
		}
		

	}
	public class statistics_income_category : statistics_common1
	{
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,total_e=0,total=0,amount;
			// col and amountArrayList are parallel lists: entry k of col names the group whose
			// running sum sits at entry k. Groups appear in the order they are first met in dt.
			StringCollection col=new StringCollection();
			ArrayList amountArrayList=new ArrayList();
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						string ss=GetItem(doc,"C_A");
						// A blank category becomes a single space, so all uncategorised entries
						// merge into one group keyed " ".
						if(ss=="") ss=" ";
						if(!col.Contains(ss)){
							col.Add(ss);
							amount=0;
							try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
							amountArrayList.Add(amount);
						}else{
							int ind=col.IndexOf(ss);
							// The unboxing cast works because only doubles are stored in the list.
							double a=(double)amountArrayList[ind];
							amount=0;
							try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
							amountArrayList[ind]=a+amount;
						}
					}
					// The amount is parsed a second time for the grand total. The parse is the
					// same, so total_i equals the sum of all group sums.
					amount=0;
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
						total_i+=amount;}
				}
			}
			for (int i=0;i<col.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				dr["Category"]=col[i];
				dr["Sum"]=amountArrayList[i];
				// With Salary 3000 and Bonus 1000, total_i is 4000, giving 75 and 25. A zero total
				// gives 0 instead of dividing by zero.
				if(total_i!=0) dr["Percentage"]=(100*((double)amountArrayList[i])/total_i);
				else dr["Percentage"]=0;
				dtx.Rows.Add(dr);
			}
			total=total_i-total_e;
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			// The Total label shows total income only.
			set_label_value("Total",total_i.ToString("F2"));
			return dtx;	
		}
		protected override void HideEdit(DataGrid grid)
		{
		}
		protected override string GetWhere()
		{
			// basic_sql is always appended, so it must yield a valid SQL condition.
			return " where PID=100200 AND "+basic_sql();
		}
	}
	public class statistics_income_subcategory : statistics_common1
	{
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,total_e=0,total=0,amount;
			StringCollection col=new StringCollection();
			ArrayList amountArrayList=new ArrayList();
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						// Same grouping, keyed on S_C. The name still goes in the Category column,
						// so one grid layout serves both pages.
						string ss=GetItem(doc,"S_C");
						if(ss=="") ss=" ";
						if(!col.Contains(ss)){
							col.Add(ss);
							amount=0;
							try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
							amountArrayList.Add(amount);
						}else{
							int ind=col.IndexOf(ss);
							double a=(double)amountArrayList[ind];
							amount=0;
							try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
							amountArrayList[ind]=a+amount;
						}
					}
					amount=0;
					if((int)dt.Rows[i]["PID"]==FMF_INCM){
						try{amount=double.Parse(GetItem(doc,"I_N"));}catch(Exception ex){}
						total_i+=amount;}
				}
			}
			for (int i=0;i<col.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				dr["Category"]=col[i];
				dr["Sum"]=amountArrayList[i];
				if(total_i!=0) dr["Percentage"]=(100*((double)amountArrayList[i])/total_i);
				else dr["Percentage"]=0;
				dtx.Rows.Add(dr);
			}
			total=total_i-total_e;
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			set_label_value("Total",total_i.ToString("F2"));
			return dtx;	
		}
		protected override void HideEdit(DataGrid grid)
		{
		}		protected override string GetWhere()
		{
			// Same row filter as the income category page; only the grouping field differs.
			return " where PID=100200 AND "+basic_sql();
		}
	}
	public class statistics_expense_category : statistics_common1
	{
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,total_e=0,total=0,amount;
			StringCollection col=new StringCollection();
			ArrayList amountArrayList=new ArrayList();
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					// Expense grouping reads E_X and measures each share against total_e.
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						string ss=GetItem(doc,"C_A");
						if(ss=="") ss=" ";
						if(!col.Contains(ss)){
							col.Add(ss);
							amount=0;
							try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
							amountArrayList.Add(amount);
						}else{
							int ind=col.IndexOf(ss);
							double a=(double)amountArrayList[ind];
							amount=0;
							try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
							amountArrayList[ind]=a+amount;
						}
					}
					amount=0;
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
						total_e+=amount;}
				}
			}
			for (int i=0;i<col.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				dr["Category"]=col[i];
				dr["Sum"]=amountArrayList[i];
				// Food 300 and Rent 900 give a total_e of 1200, so the shares are 25 and 75. A
				// total of 0 gives 0.
				if(total_e!=0) dr["Percentage"]=(100*((double)amountArrayList[i])/total_e);
				else dr["Percentage"]=0;
				dtx.Rows.Add(dr);
			}
			total=total_i-total_e;
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			// The Total label shows total expense.
			set_label_value("Total",total_e.ToString("F2"));
			return dtx;	
		}
		protected override void HideEdit(DataGrid grid)
		{
		}
		protected override string GetWhere()
		{
			return " where PID=100201 AND "+basic_sql();
		}
	}
	public class statistics_expense_subcategory : statistics_common1
	{
		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			double total_i=0,total_e=0,total=0,amount;
			StringCollection col=new StringCollection();
			ArrayList amountArrayList=new ArrayList();
			DataTable dtx=TableFrame();
			for (int i=0;i<dt.Rows.Count ;i++)
			{
				XmlDocument doc=get_xml_information(dt.Rows[i]);
				DateTime dt0=DateTime.Parse(GetItem(doc,"D_T"));
				if(dt0>=dt1 && dt0<=dt2){
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						// Groups by S_C on the expense side, with blank subcategories merged under
						// " ".
						string ss=GetItem(doc,"S_C");
						if(ss=="") ss=" ";
						if(!col.Contains(ss)){
							col.Add(ss);
							amount=0;
							try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
							amountArrayList.Add(amount);
						}else{
							int ind=col.IndexOf(ss);
							double a=(double)amountArrayList[ind];
							amount=0;
							try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
							amountArrayList[ind]=a+amount;
						}
					}
					amount=0;
					if((int)dt.Rows[i]["PID"]==FMF_EXPS){
						try{amount=double.Parse(GetItem(doc,"E_X"));}catch(Exception ex){}
						total_e+=amount;}
				}
			}
			for (int i=0;i<col.Count ;i++)
			{
				DataRow dr=dtx.NewRow();
				dr["Category"]=col[i];
				dr["Sum"]=amountArrayList[i];
				if(total_e!=0) dr["Percentage"]=(100*((double)amountArrayList[i])/total_e);
				else dr["Percentage"]=0;
				dtx.Rows.Add(dr);
			}
			total=total_i-total_e;
			
			set_label_value("StartDate",dt1.ToString("d"));
			set_label_value("EndDate",dt2.ToString("d"));
			set_label_value("Total",total_e.ToString("F2"));
			return dtx;	
		}
		protected override void HideEdit(DataGrid grid)
		{
		}		protected override string GetWhere()
		{
			return " where PID=100201 AND "+basic_sql();
		}
	}
}
