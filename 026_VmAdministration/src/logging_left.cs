/*
 * Left pane of the log viewer. It shows an application-level message keyed by the assembly name
 * and fills three sets of date dropdowns on first load. On Go it turns the selected R1 option into
 * a start and end time. It then passes both times and the username to right.aspx, which selects
 * LogTime >= start and < end.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using IXRANEX;

namespace VmAdministration
{
	public class logging_left : IXRANEX.base0
	{
		private void Page_Load()
		{
			string module=System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			Label l=(Label)FindControl("Msg");
			l.Text=(string)Application[module];
			
			if (!IsPostBack)
			{
				set_date_dropdownlist("DA3", "DA2", "DA1",  15);
				set_date_dropdownlist("DB3", "DB2", "DB1" ,  15);
				set_date_dropdownlist("DC3", "DC2", "DC1" ,  15);
			}
		}

		public void GoOnClick(object s,EventArgs  e)
		{
			TextBox t1=(TextBox)FindControl("Username");
			DropDownList ddl=(DropDownList)FindControl("grouplist");
			DateTime d1=get_date("DA3", "DA2", "DA1");
			DateTime d2=get_date("DB3", "DB2", "DB1");
			DateTime d3=get_date("DC3", "DC2", "DC1");
			// These are the defaults for "All Days" or no selection: from the earliest DateTime up
			// to now.
			DateTime dt1=new DateTime(1,1,1);
			DateTime dt2=System.DateTime.Now;
			// set start and end date
			switch (Request.Form["R1"])
			{
				case "Today":
					dt1=System.DateTime.Today;
					// The end is next midnight, so all of today falls below the exclusive bound.
					dt2=System.DateTime.Today.AddDays(1);
					break;

				case "Yesterday":
					dt1=System.DateTime.Today.AddDays(-1);
					dt2=System.DateTime.Today;
					break;

				case "Last 3 Days":
					// If today is the 10th, this gives the range from the 8th at 00:00 to the 11th
					// at 00:00, which is three whole days.
					dt1=System.DateTime.Today.AddDays(-2);
					dt2=System.DateTime.Today.AddDays(1);
					break;
              
                case "All Days":
              
                    break;

				case "Any Day":
					dt1=d1;
					dt2=d1.AddDays(1);
					break;

				case "Any Period":
					dt1=d2;
					// Adding one day to d3 makes the chosen end day inclusive.
					dt2=d3.AddDays(1);
					break;

			}
			// The dates are written as text in the current culture, and logging_right reads them
			// back with DateTime.Parse.
			Response.Redirect("right.aspx?Username="+t1.Text+"&DT1="+dt1+"&DT2="+dt2);
		}
        
	}
}
