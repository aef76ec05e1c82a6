/*
 * Lists address entries in a grid, one page class per set of columns. init_page fills the group
 * list, shows the business name, sets the default sort to Name and calls BindData. BindData loads
 * the matching rows and parses each row's XML. It drops entries outside the chosen group, and
 * builds rows in the table that TableFrame returns, filled by SetRow. It then sorts by the hidden
 * "sort" value and binds the grid. Each subclass supplies only the column layout and which XML
 * tags fill the columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Security;
using IXRANEX;

namespace VmAddressBook
{
	public class overview_common1 : common0
	{
		protected override void init_page()
		{
			set_info_to_list(ADB_GPLT,"GroupList");		
      // The business name comes from the B_N item of the SYS_INFO record.
      set_label("BusinessName",get_information(SYS_INFO,"B_N"));
			set_hidden_value("sort","Name");
			BindData();
		}
   
		protected void OnGroupListChange(object sender, EventArgs e)
		{
			set_list_to_textbox("GroupList","Group");
			// Resets the grid to its first page, since the filtered list may now have fewer pages
			// than the current page index.
			set_grid_page("grid",0);
			BindData();
		}

		/// <summary>
		/// Every concrete page must override this, because BindData calls NewRow on the returned
		/// table.
		/// </summary>
		protected virtual DataTable TableFrame()
		{
			return null;
		}

		protected virtual void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
		}

		protected override void BindData()
		{
			string group=get_textbox("Group");
			// Only the PID and keyword conditions are applied in SQL; the group filter runs below
			// in memory.
			DataTable dt=get_table("select * from "+TableName()+" "+ GetWhere());
			DataTable frame=TableFrame();
			for (int i=0;i<dt.Rows.Count;i++)
			{
                XmlDocument doc=get_xml_information(dt.Rows[i]);
                // An empty group or "All" keeps every row; otherwise the G_P value must match
                // exactly, e.g. group "Friends" keeps only entries saved with G_P "Friends".
                if (group!="" && group!="All" && group!=GetItem(doc,"G_P")) continue;
				
                DataRow row=frame.NewRow();			
				// The ID is copied before SetRow so that every layout carries the record key.
				row["ID"] =dt.Rows[i]["ID"];
				SetRow(row,doc,dt);
				frame.Rows.Add(row);
			}

			DataGrid grid=(DataGrid) FindControl("grid");
			// The sort string must name a column of frame; "Name" exists in every layout here.
			frame.DefaultView .Sort =get_hidden_value("sort");
			grid.DataSource =frame;
			// Column 1 of the grid is hidden when may_modify returns false.
			if (!may_modify()) hide_grid_column(grid,1);
			grid.DataBind ();
		}

		protected override string GetWhere()
		{
			// Restricts the listing to records whose PID is 100600.
			string where="where (PID=100600)";
			string keyword=keyword_sql(get_textbox("Keyword"));
			// An empty keyword result leaves only the PID condition.
			if (keyword!="") return where +" AND"+keyword;
			return where;
		}
	}

	public class overview_phone : overview_common1
	{
		/// <summary>
		/// Besides ID, Name and Group, this layout shows the phone numbers and fax.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt1=new DataTable ();
			// Every layout starts with ID, Name and Group, matching what BindData and the default
			// sort expect.
			dt1.Columns .Add ("ID" ,Type.GetType("System.Int32" ));
			dt1.Columns .Add ("Name" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Group" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("WorkPhone" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("HomePhone" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("MobilePhone" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Fax" ,Type.GetType("System.String" ));
			return dt1;
		}

		protected override void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
			// Each column is filled from the tag that CreateInfo uses for the same textbox, e.g.
			// W_P for Workphone.
			row["Name"] =GetItem(doc,"N_M");
			row["Group"] =GetItem(doc,"G_P");
			row["WorkPhone"]=GetItem(doc,"W_P");
			row["HomePhone"]=GetItem(doc,"H_P");
			row["MobilePhone"]=GetItem(doc,"M_P");
			row["Fax"]=GetItem(doc,"F_X");
		}
	}
	
	public class overview_address : overview_common1
	{
		/// <summary>
		/// The address layout adds a single Address column to the shared three.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt1=new DataTable ();
			dt1.Columns .Add ("ID" ,Type.GetType("System.Int32" ));
			dt1.Columns .Add ("Name" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Group" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Address" ,Type.GetType("System.String" ));
			return dt1;
		}

		protected override void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
			row["Name"] =GetItem(doc,"N_M");
			row["Group"] =GetItem(doc,"G_P");
			// The Address column shows the A_D tag.
			row["Address"] =GetItem(doc,"A_D");
		}
	}	
	
		public class overview_emailweb : overview_common1
	{
		/// <summary>
		/// The email and web layout adds Email and Web columns.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt1=new DataTable ();
			dt1.Columns .Add ("ID" ,Type.GetType("System.Int32" ));
			dt1.Columns .Add ("Name" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Group" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Email" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Web" ,Type.GetType("System.String" ));
			return dt1;
		}

		protected override void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
			row["Name"] =GetItem(doc,"N_M");
			row["Group"] =GetItem(doc,"G_P");
			// E_M and W_B hold the Email and Web textboxes.
			row["Email"] =GetItem(doc,"E_M");
			row["Web"] =GetItem(doc,"W_B");
		}
	}
	
		public class overview_businessinformation : overview_common1
	{
		/// <summary>
		/// The business layout shows the Work field under the column BusinessInformation.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt1=new DataTable ();
			dt1.Columns .Add ("ID" ,Type.GetType("System.Int32" ));
			dt1.Columns .Add ("Name" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Group" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("BusinessInformation" ,Type.GetType("System.String" ));
			return dt1;
		}

		protected override void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
			row["Name"] =GetItem(doc,"N_M");
			row["Group"] =GetItem(doc,"G_P");
			// BusinessInformation is filled from W_K, the tag of the Work textbox.
			row["BusinessInformation"] =GetItem(doc,"W_K");
		}
	}

		public class overview_additionalinformation : overview_common1
	{
		/// <summary>
		/// The additional layout shows the OtherInfo field under the column AdditionalInformation.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt1=new DataTable ();
			dt1.Columns .Add ("ID" ,Type.GetType("System.Int32" ));
			dt1.Columns .Add ("Name" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("Group" ,Type.GetType("System.String" ));
			dt1.Columns .Add ("AdditionalInformation" ,Type.GetType("System.String" ));
			return dt1;
		}

		protected override void SetRow(DataRow row,XmlDocument doc,DataTable dt)
		{
			row["Name"] =GetItem(doc,"N_M");
			row["Group"] =GetItem(doc,"G_P");
			// AdditionalInformation is filled from O_I, the tag of the OtherInfo textbox.
			row["AdditionalInformation"] =GetItem(doc,"O_I");
		}
	}

	

}
