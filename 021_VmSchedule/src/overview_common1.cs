/*
 * Daily timetable for one staff member: BindData builds 20 empty slot rows, fills those that have
 * a saved entry for that staff and date, and binds them to the grid. Day buttons and the staff
 * list change the inputs and rebind; the Edit command opens the add page for an empty slot or the
 * modify page for a filled one.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Drawing;
namespace VmSchedule
{

public class overview_common1 : common0 
{

	
	
		
	
	protected override void init_page()
	{
		if(!IsPostBack)
		{
			set_info_to_list(SCH_SFLS,"StaffList");
			
			set_date_dropdownlist("DA3","DA2","DA1",15);
			set_date_dropdownlist("DA3",15,15);
			
			set_date("DA3","DA2","DA1",DateTime.Now);
			
			DropDownList list=(DropDownList)FindControl("StaffList");
			
			// With exactly two list entries, the one at index 1 is picked automatically.
			if(list.Items.Count==2)
				set_textbox("Staff",list.Items[1].Value);
			
		}
		BindData();
	}
	
	
	
	protected void OnStaffListChange(Object s,EventArgs e)
	{
		set_list_to_textbox("StaffList","Staff");
	}

	protected virtual DataTable TableFrame()
	{
		return null;
	}
	
	protected virtual void SetRow(DataRow row,XmlDocument doc,DataTable dt)
	{
	}

	protected override void BindData()
	{
	
		string Staff=get_textbox("Staff");		
		string Date=get_date("DA3","DA2","DA1").ToLongDateString();			
			
		set_label("StaffName",Staff);
		set_label("Date",Date);
	
		// Derived pages must return a table with ID, Time and Content columns; the base returns
		// null.
		DataTable dt=TableFrame();


		if(Staff!="")
		{
			// Row index equals the slot id; i=3 gives "08:00 - 09:00", matching SetTime.
			for(int i=0;i<20;i++)
			{
				DataRow row=dt.NewRow();
				row["ID"]=0;
				
				if(i==0)
				{
					row["Time"]="00:00 - 06:00";
					row["Content"]="";
				}
				else if(i>=1 && i<=18)
				{
					row["Time"]=(i+5).ToString("D2")+":00 - "+(i+6).ToString("D2")+":00";
					row["Content"]="";
				}
				else if(i==19)
				{		
					row["Time"]="Any time";
					row["Content"]="";
				}		
				dt.Rows.Add(row);
			}

			string de_id=date_to_id(Date);
			// Staff is XML-escaped to match how it sits inside the stored Information text, then
			// HTML-encoded and single quotes doubled for the SQL literal; % wildcards match the
			// element anywhere.
			string Condition = " AND Information Like '" + HttpUtility.HtmlEncode("%<S_N>" + Staff.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;")
			+"</S_N>%").Replace("'","''") + "' AND Information Like '" + HttpUtility.HtmlEncode("%<D_E>" +  de_id
			+ "</D_E>%") + "' ";
			DataTable dt0=get_table("select * from "+TableName()+" "+GetWhere()+Condition);
		
			
			if(dt0.Rows.Count >0)	
			for(int i=0;i<dt0.Rows.Count;i++)
			{
				XmlDocument doc=get_xml_information(dt0.Rows[i]);
				// T_M picks the row; a second entry for the same slot overwrites the first.
				int index=int.Parse(GetItem(doc,"T_M"));							
				dt.Rows[index]["ID"]=(int)dt0.Rows[i]["ID"];
				dt.Rows[index]["Content"]=(string)dt0.Rows[i]["Title"];	
			}		
		}
		
		DataGrid grid=(DataGrid)FindControl("grid");
		// The sort comes from the hidden "sort" field.
		dt.DefaultView.Sort = get_hidden_value("sort");
		grid.DataSource=dt;
        // Without modify rights, grid column 1 is hidden.
        if(!may_modify())
           hide_grid_column(grid,1);
		grid.DataBind();	

	}
	
	protected override string GetWhere()
	{
		// Only records under SCH_DATA, further limited by basic_sql.
		string tail="where (PID="+SCH_DATA +")";
		return tail +" AND"+ basic_sql();		
	}

	public void Item_Bound2(Object sender, DataGridItemEventArgs e) 
	{

		if ((e.Item.ItemType==ListItemType.Header)
			||(e.Item.ItemType==ListItemType.Footer)) return;
		
		// Bands by slot: 0 and 19 plus 07-12 grey, 1-6 and 13-18 lighter.
		if(e.Item.DataSetIndex==0 || e.Item.DataSetIndex==19)
			e.Item.BackColor= System.Drawing.Color.FromArgb(230,230,230);
			
		if(e.Item.DataSetIndex>=1 && e.Item.DataSetIndex<=6)
			e.Item.BackColor=System.Drawing.Color.FromArgb(250,250,250);
		
		if(e.Item.DataSetIndex>=7 && e.Item.DataSetIndex<=12)
			e.Item.BackColor=System.Drawing.Color.FromArgb(230,230,230);
					
		if(e.Item.DataSetIndex>=13 && e.Item.DataSetIndex<=18)
			e.Item.BackColor=System.Drawing.Color.FromArgb(250,250,250);
						
		if(e.Item.ItemType==ListItemType.AlternatingItem 
			|| e.Item.ItemType==ListItemType.Item)
		{
			// The script keeps the old colour in a page global so mouseout can restore it.
			e.Item.Attributes.Add("onmouseover","currentcolor=this.style.backgroundColor;this.style.backgroundColor='#ffffe0'");
  			e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=currentcolor");
		}

	}
	
	protected virtual void OnCommand2(Object sender, DataGridCommandEventArgs e)
	{		
		switch (e.CommandName)
		{
		//\u70B9\u51FB\u901A\u884C\u5F55\u5165\u9009\u9879
		case "Edit":
						
		  string Date=get_date("DA3","DA2","DA1").ToLongDateString();
		  // The row position is sent as the slot id, which holds while rows keep their built
		  // order.
		  string Time=e.Item.DataSetIndex.ToString();
		 
		  string id=e.Item.Cells[0].Text;
		  
		  // ID 0 marks an empty slot built in BindData, so a new entry is added.
		  if(id=="0")
		  		Response.Redirect("main.add.aspx?Staff="
		  		+HttpUtility.UrlEncode(get_textbox("Staff"))
		  		+"&Date="
		  		+Date
		  		+"&Time="+Time);
		  	else
		  	//\u64CD\u4F5C\u5B9E\u4F53\u5BF9\u8C61\uFF0C\u5373\u65B0\u5EFA\u6216\u4FEE\u6539\u7F51\u9875
				grid_modify_information_with_plugin(e);
			break;
		
		case "View":
			grid_open_information_with_plugin(e);
			break;
		}
	}



	protected void OnRefresh(Object s,EventArgs e)
	{
		BindData();
	}
	
	/// <summary>
	/// Moves the three date dropdowns one day forward and reloads the grid; OnPreviousDay does the
	/// same backward.
	/// </summary>
	protected void OnNextDay(Object s,EventArgs e)
	{
		DateTime dt=get_date("DA3","DA2","DA1");
		DateTime dt2=dt.AddDays(1);
		set_date("DA3","DA2","DA1",dt2);
		BindData();	
	}
	protected void OnPreviousDay(Object s,EventArgs e)
	{
		DateTime dt=get_date("DA3","DA2","DA1");
		DateTime dt2=dt.AddDays(-1);
		set_date("DA3","DA2","DA1",dt2);
		BindData();	
	}	
}
}
