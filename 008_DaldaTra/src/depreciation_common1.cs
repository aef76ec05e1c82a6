/*
 * Depreciation pages share this logic. calculate reads DT, Amount, Years and Private and builds a
 * yearly declining schedule: v1 holds the opening value, v2 the deduction after the private share,
 * and v3 the closing value. It leaves the row count in NNN and the first year label in yyy.
 * decline_table prints the schedule into DTable, CreateInfo stores the inputs and schedule as XML,
 * and SetPage restores the inputs and reprints. OnGo1 copies inputs from a linked payment.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IXRANEX;

namespace DaldaTra
{
	/// <summary>
	/// Summary description for depreciation_common1.
	/// </summary>
	public class depreciation_common1 : common0 {

		/// <summary>
		/// calculate writes these fields, and decline_table and CreateInfo read them, so calculate
		/// has to run first.
		/// </summary>
		int NNN=0;
		int yyy;
		double pu=0;

		private void calculate() {
			NNN=0;
			DateTime dd=DateTime.Parse(get_textbox("DT"));
			double amount=Double.Parse(get_textbox("Amount"));
			double YEAR=Double.Parse(get_textbox("Years"));
			pu=Double.Parse(get_textbox("Private"))/100;
			int month_started=dd.Month;
			int year=dd.Year;
			// Years run July to June and are labelled by the year they end in. A start in month 8
			// of year N is labelled N+1.
			if(month_started>6) year++;
			yyy=year;
			int day0=(new DateTime(year, 7, 1)).DayOfYear;
			int day_started=dd.DayOfYear;
			// E.g. 1 Oct 2004 is after June: day 275 less day 182 (1 Jul 2005) gives 365-(275-182)=272
			// days counted.
			if(month_started>6) day_started=365-(day_started-day0); else day_started=182-day_started;
			// For a start in June or earlier, 182-day_started counts the days left to the end of
			// June; day 60 gives 122. A late-June start can give 0 and is raised to 1.
			if(day_started<1) day_started=1;
			double d1=amount;
			double d2=0, d3=0;
			// The schedule has at most 50 rows, the size of v1 to v3. For example, 10000 over 5
			// years with a full first year gives deductions of 3000, 2100 and 1470, and it stops
			// after 7 rows at 823.54, below 1000.
			for(int i=0; i<50; i++) {
				if(i==0) {
					// The first year is prorated: 122 days gives 10000*1.5/5*122/365 = 1002.74.
					d2=d1*1.5/YEAR*day_started/365;
					d3=d1-d2;
				}
				else {
					d2=d1*1.5/YEAR;
					d3=d1-d2;
				}
				v1[i]=d1;
				// Only the recorded deduction loses the private share. Private 20 turns 3000 into
				// 2400, while the closing value still drops by the full 3000 to 7000.
				v2[i]=d2*(1-pu);
				v3[i]=d3;
				d1=d3;
				NNN++;
				if(d1<1000) break;
			}
		}

		//decline
		double[] v1=new double[50];
		double[] v2=new double[50];
		double[] v3=new double[50];

		void decline_table() {
			try {
			calculate();
			string s="";
			for(int i=0; i<NNN; i++) {
				// The "#.00" format drops the leading zero, so 0.5 prints as .50.
				s+=String.Format("{0},  {1,9:#.00},  {2,9:#.00},  {3,9:#.00}", yyy+i, v1[i], v2[i], v3[i])+"\n";
			}
			set_textbox("DTable", s);
			}
			catch(Exception ex) {
				// A bad input shows its parse message in DTable instead of the table.
				set_textbox("DTable", ex.Message);
			}
		}

		protected void OnCaculate(Object s, EventArgs e) {
			decline_table();
		}

		protected override string CreateInfo() {
			// Parse errors from calculate are not caught here.
			calculate();
			XmlDocument doc=new XmlDocument();
			string xmlstr="<root></root>";
			doc.Load(new StringReader(xmlstr));

			AddItem(doc, "B_F_P", get_hidden_value("lk_id1"));
			AddItem(doc, "I_T", get_textbox("ItemTitle"));
			AddItem(doc, "D_T", get_textbox("DT"));
			AddItem(doc, "A_M", get_textbox("Amount"));
			AddItem(doc, "P_U", get_textbox("Private"));
			AddItem(doc, "Y_S", get_textbox("Years"));
			AddItem(doc, "N_N", NNN.ToString());
			AddItem(doc, "Y_Y", yyy.ToString());
			// Schedule row i is stored as C_i, D_i and E_i, for i from 0 to N_N-1.
			for(int i=0; i<NNN; i++) {
				AddItem(doc, "C_"+i.ToString(), v1[i].ToString("F2"));
				AddItem(doc, "D_"+i.ToString(), v2[i].ToString("F2"));
				AddItem(doc, "E_"+i.ToString(), v3[i].ToString("F2"));
			}

			AddItem(doc, "O_I", get_textbox("OtherInfo"));

			StringWriter sw=new StringWriter();
			doc.Save(sw);
			return sw.ToString();
		}
		protected void SetPage(XmlDocument doc) {
			set_hidden_value("lk_id1", GetItem(doc, "B_F_P"));
			set_textbox("DT", GetItem(doc, "D_T"));
			set_textbox("ItemTitle", GetItem(doc, "I_T"));
			set_textbox("Amount", GetItem(doc, "A_M"));
			set_textbox("Years", GetItem(doc, "Y_S"));
			set_textbox("Private", GetItem(doc, "P_U"));
			set_textbox("OtherInfo", GetItem(doc, "O_I"));
			// The table is recalculated from the stored inputs, not read from the C_, D_ and E_
			// items.
			decline_table();
		}
		protected void OnAdd(Object s, EventArgs e) {
			if(!MessageNum(100)) {
				show_hidden_value_on_lable("max", "Msg");
				return;
			}
			on_add_with_pid(BSF_DEPR, CreateInfo());
		}

		protected void OnGo1(Object s, EventArgs e) {
			DataRow rr=null;
			rr=get_row(TableName0(), get_hidden_value("lk_id1"));
			if(rr!=null) {
				XmlDocument doc=get_xml_information(rr);
				string tax=GetItem(doc, "G_A");
				// The amount is the payment less its tax, with an empty tax counting as 0.
				double amount=Double.Parse(GetItem(doc, "P_A"))-(tax=="" ? 0 : Double.Parse(tax));
				set_textbox("ItemTitle", (string)rr["Title"]);
				set_textbox("DT", GetItem(doc, "D_T"));
				set_textbox("Amount", amount.ToString("F2"));
				set_textbox("Private", GetItem(doc, "P_U"));
				set_hidden_value("lk_id1", ((int)rr["ID"]).ToString());
				enable_button("Detail");
			}
			else {
				// An unknown lk_id1 clears the linked fields.
				set_textbox("ItemTitle", "");
				set_textbox("DT", "");
				set_textbox("Amount", "");
				set_textbox("Private", "");
				set_hidden_value("lk_id1", "");
			}
		}
        protected void OnItemDetail(Object s, EventArgs e) {
			if(get_hidden_value("lk_id1")!="") {
				open_information_with_tb_pid_id(TableName0(), BSF_PAYM, get_hidden_value("lk_id1"));
			}
			else Response.Redirect("../../../Common/noinfo.htm");
		}
	}
}
