/*
 * Builds the table overviews of patient records. overview_common1 owns the whole process:
 * bind_data walks the rows from the base query and parses each row's XML. It keeps a row when its
 * D_T date lies in the chosen range and its group matches. For each kept row it makes a new row in
 * a table shaped by TableFrame and filled by SetRow. Each subclass supplies only those two hooks
 * for one view: phone, address, email, other information or basic details. The date range and the
 * count of kept rows are written to labels.
 */
using System;
using System.Data;

namespace VmPatientInformation
{
	/// <summary>
	/// Summary description for overview_common1.
	/// </summary>
	public class overview_common1 : common0
	{
		/// <summary>
		/// The base version returns null. A subclass that does not override it leaves bind_data
		/// with no table to add rows to.
		/// </summary>
		protected virtual DataTable TableFrame()
		{
			return null;
		}
		protected virtual void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
		}
		
		protected override void init_page()
		{
			set_info_to_list(PIC_GPLS, "GroupList");
			init_page_0(SYS_INFO, "Name");
		}
		/// <summary>
		/// The grid goes back to its first page before rebinding, so paging starts over under the
		/// new group filter.
		/// </summary>
		protected void OnGroupListChange(Object sender, EventArgs e)
		{
			set_list_to_textbox("GroupList", "Group");
			set_grid_page("grid", 0);
			BindData();
		}

		protected override DataTable bind_data(DataTable dt, DateTime dt1, DateTime dt2)
		{
			// The count is kept as a double but printed with F0, so 12 kept rows show as "12".
			double total = 0.00;
			DataTable dt3 = TableFrame();
			string group = get_textbox("Group");

			for(int i = 0; i < dt.Rows.Count; i++)
			{
				System.Xml.XmlDocument doc;
				doc = get_xml_information(dt.Rows[i]);
				// A D_T value that cannot be parsed throws here, and that stops the whole bind
				// rather than skipping the row.
				DateTime dt4 = DateTime.Parse(GetItem(doc, "D_T"));
			
				// Both ends of the range are inclusive, and an empty Group keeps every group. For
				// example, with a range of 1 to 31 March, a stored long date of 31 March parses to
				// midnight and is kept.
				if (dt4>=dt1 && dt4<=dt2 && (group=="" || group==GetItem(doc, "G_P")))
				{
					DataRow dr3;
					dr3 = dt3.NewRow();
					// Only ID is copied from the source row; SetRow fills every other column.
					dr3["ID"] = dt.Rows[i]["ID"];
					
					SetRow(dr3, doc, dt);
					
					total = total + 1;
					dt3.Rows.Add(dr3);
				}
			}

			set_label("StartDate", dt1.ToString("d"));
			set_label("EndDate", dt2.ToString("d"));
			set_label("Total", total.ToString("F0"));
			return dt3;
		}

		protected override string GetWhere()
		{
			string sql1;
			// Only rows with PID 100900 are listed, before any keyword clause is added.
			sql1 = "where (PID=100900)";
			
			string extr2;
			extr2 = keyword_sql(get_textbox("Keyword"));
			if (extr2!="") return (sql1 + " AND" + extr2);
			
			return sql1;
		}
	}

	public class overview_phone : overview_common1
	{
		/// <summary>
		/// RD is a DateTime column, but SetRow assigns it a string. The DataTable converts the text
		/// when it is assigned and throws if the text is not a date.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt3;
			dt3 = new DataTable();
			dt3.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt3.Columns.Add("PatientID", System.Type.GetType("System.String"));
			dt3.Columns.Add("RD", System.Type.GetType("System.DateTime"));
			dt3.Columns.Add("Name", System.Type.GetType("System.String"));
			dt3.Columns.Add("WorkPhone", System.Type.GetType("System.String"));
			dt3.Columns.Add("HomePhone", System.Type.GetType("System.String"));
			dt3.Columns.Add("MobilePhone", System.Type.GetType("System.String"));
			dt3.Columns.Add("Fax", System.Type.GetType("System.String"));
			return dt3;
		}
		
		protected override void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
			row["PatientID"] = GetItem(doc, "P_I_C");
			row["RD"] = GetItem(doc, "D_T");
			// Name puts the given names first, then a space, then the surname, the same order
			// all_related uses.
			row["Name"] = GetItem(doc, "G_N") + " " + GetItem(doc, "S_N");
			row["WorkPhone"] = GetItem(doc, "W_P");
			row["HomePhone"] = GetItem(doc, "H_P");
			row["MobilePhone"] = GetItem(doc, "M_P");
			row["Fax"] = GetItem(doc, "F_X");
		}
	}
	
	public class overview_address : overview_common1
	{
		/// <summary>
		/// Same ID, PatientID, RD and Name columns as the phone view, with Address in place of the
		/// phone columns.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt3;
			dt3 = new DataTable();
			dt3.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt3.Columns.Add("PatientID", System.Type.GetType("System.String"));
			dt3.Columns.Add("RD", System.Type.GetType("System.DateTime"));
			dt3.Columns.Add("Name", System.Type.GetType("System.String"));
			dt3.Columns.Add("Address", System.Type.GetType("System.String"));
			return dt3;
		}

		protected override void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
			row["PatientID"] = GetItem(doc, "P_I_C");
			row["RD"] = GetItem(doc, "D_T");
			row["Name"] = GetItem(doc, "G_N") + " " + GetItem(doc, "S_N");
			row["Address"] = GetItem(doc, "A_D");
		}
	}

	public class overview_email : overview_common1
	{
		/// <summary>
		/// This view adds only an Email column to the common four.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt3;
			dt3 = new DataTable();
			dt3.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt3.Columns.Add("PatientID", System.Type.GetType("System.String"));
			dt3.Columns.Add("RD", System.Type.GetType("System.DateTime"));
			dt3.Columns.Add("Name", System.Type.GetType("System.String"));
			dt3.Columns.Add("Email", System.Type.GetType("System.String"));
			return dt3;
		}

		protected override void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
			row["PatientID"] = GetItem(doc, "P_I_C");
			row["RD"] = GetItem(doc, "D_T");
			row["Name"] = GetItem(doc, "G_N") + " " + GetItem(doc, "S_N");
			row["Email"] = GetItem(doc, "E_M");
		}
	}

	public class overview_additionalinformation : overview_common1
	{
		/// <summary>
		/// The AdditionalInformation column is filled from the O_I element, which the form saves
		/// from OtherInfo.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt3;
			dt3 = new DataTable();
			dt3.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt3.Columns.Add("PatientID", System.Type.GetType("System.String"));
			dt3.Columns.Add("RD", System.Type.GetType("System.DateTime"));
			dt3.Columns.Add("Name", System.Type.GetType("System.String"));
			dt3.Columns.Add("AdditionalInformation", System.Type.GetType("System.String"));
			return dt3;
		}

		protected override void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
			row["PatientID"] = GetItem(doc, "P_I_C");
			row["RD"] = GetItem(doc, "D_T");
			row["Name"] = GetItem(doc, "G_N") + " " + GetItem(doc, "S_N");
			row["AdditionalInformation"] = GetItem(doc, "O_I");
		}
	}

	public class overview_basicinformation : overview_common1
	{
		/// <summary>
		/// This view has two DateTime columns, RD and DOB, and both are filled from date strings.
		/// </summary>
		protected override DataTable TableFrame()
		{
			DataTable dt3;
			dt3 = new DataTable();
			dt3.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt3.Columns.Add("PatientID", System.Type.GetType("System.String"));
			dt3.Columns.Add("RD", System.Type.GetType("System.DateTime"));
			dt3.Columns.Add("MedicareID", System.Type.GetType("System.String"));
			dt3.Columns.Add("Name", System.Type.GetType("System.String"));
			dt3.Columns.Add("Sex", System.Type.GetType("System.String"));
			dt3.Columns.Add("Group", System.Type.GetType("System.String"));
			dt3.Columns.Add("DOB", System.Type.GetType("System.DateTime"));
			return dt3;
		}

		protected override void SetRow(DataRow row, System.Xml.XmlDocument doc, DataTable dt)
		{
			row["PatientID"] = GetItem(doc, "P_I_C");
			row["RD"] = GetItem(doc, "D_T");
			row["MedicareID"] = GetItem(doc, "M_D");
			row["Name"] = GetItem(doc, "G_N") + " " + GetItem(doc, "S_N");
			row["Sex"] = GetItem(doc, "S_X");
			row["Group"] = GetItem(doc, "G_P");
			// DOB comes from D_B, the long date string saved from the DB date pickers.
			row["DOB"] = GetItem(doc, "D_B");
		}
	}
}
