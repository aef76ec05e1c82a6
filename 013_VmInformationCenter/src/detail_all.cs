/*
 * Supplies the list data for a detail page. bind_data copies the rows whose DateTime falls within
 * dt1 to dt2 inclusive into a four-column table and shows the row count and the date range in
 * labels. GetWhere builds the row filter from a non-empty Title plus the condition derived from
 * the Keyword textbox.
 */
using System;
using System.Data;

namespace VmInformationCenter
{
	public class detail_all : detail_common1 
	{
		DataTable TableFrame()
		{			
			DataTable dt = new DataTable();
			dt.Columns.Add("ID", System.Type.GetType("System.Int32"));
			dt.Columns.Add("DDate", System.Type.GetType("System.DateTime"));
			dt.Columns.Add("Title", System.Type.GetType("System.String"));
			dt.Columns.Add("Directory", System.Type.GetType("System.String"));

			return dt;
		}

		
		/// <summary>
		/// Each source row's Keyword value is shown as Directory; count is the number of rows
		/// copied, so it reflects the date filter and not the query alone.
		/// </summary>
		protected override DataTable bind_data( DataTable dt, DateTime dt1, DateTime dt2 )
		{
			long count = 0;
			DataTable frame = TableFrame();
			for (int i=0;i<dt.Rows.Count;i++)
			{			
				DateTime date=(DateTime)dt.Rows[i]["DateTime"];
				if ( date >= dt1 && date <= dt2 )
				{
					DataRow dr = frame.NewRow();
					dr["ID"] = dt.Rows[i]["ID"];
					dr["DDate"] = date;
					dr["Title"] = dt.Rows[i]["Title"];
					dr["Directory"] = dt.Rows[i]["Keyword"];
					frame.Rows.Add(dr);
					count++;
				}
			}			
			set_label_value("TotalRecords",count.ToString());
			set_label_value("StartDate",dt1.ToString("d"));									
			set_label_value("EndDate",dt2.ToString("d"));
			return frame;
		}

		protected override string GetWhere()
		{
			string sql = "where (Title<>'')";
			
			string keyword=keyword_sql(get_textbox("Keyword"));
			// When the Keyword textbox yields an empty condition, only the non-empty title filter
			// applies.
			if ( keyword !="" )
				return sql + " AND" + keyword;
			else
				return sql;
		}
	}
}
