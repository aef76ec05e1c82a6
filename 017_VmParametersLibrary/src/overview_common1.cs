/*
 * Fills the grid named grid from the rows GetWhere selects, passed through bind_data and sorted by
 * the hidden sort value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IXRANEX;
using System.Web.UI.WebControls;
using System.Web;

namespace VmParametersLibrary
{
	/// <summary>
	/// overview_common1 class
	/// </summary>
	public class overview_common1 : VmParametersLibrary.common0
	{
		#region IndexedItemized
		#region VM Core VM Core
		protected override void BindData()
		{
			DataTable dt=get_table("select * from " + TableName() +  " " + GetWhere());
			if(dt!= null)
			{
				DataTable odt =bind_data(dt, DateTime.Now, DateTime.Now);
				DataGrid ODataGrid = (DataGrid) FindControl("grid");


				//INDEXED ITEM CAN OVERWRITE
				odt.DefaultView.Sort =get_hidden_value("sort");
				// Paging turns on only when rows exceed one page: with PageSize 10, 11 rows page
				// and 10 do not.
				ODataGrid.AllowPaging = odt.Rows.Count>ODataGrid.PageSize;
				ODataGrid.DataSource = odt;
				HideEdit(ODataGrid);
				ODataGrid.DataBind();

			}
		}
		#endregion VM Core
		#endregion IndexedItemized
	}
}
