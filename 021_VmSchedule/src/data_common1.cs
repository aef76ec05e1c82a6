using System;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace VmSchedule
{
/// <summary>
/// Shared form logic for one schedule entry. CreateInfo writes the form into the S_N, C_T, D_E and
/// T_M items, and SetPage reads the same items back into the textboxes.
/// </summary>
public class data_common1 : common0 
{

	protected override void CreateInfo(XmlDocument doc)
	{
		AddItem(doc,"S_N",get_textbox("Staff"));
		AddItem(doc,"C_T",get_textbox("Content"));
		AddItem(doc,"D_E",get_hidden_value("de_id"));
		AddItem(doc,"T_M",get_hidden_value("tm_id"));
	}
	
	protected void SetPage(XmlDocument doc)
	{
		set_textbox("Staff",GetItem(doc,"S_N"));
		set_textbox("Content",GetItem(doc,"C_T"));			
		// D_E holds a date id, turned back into display text with id_to_date.
		set_textbox("Date",id_to_date(GetItem(doc,"D_E")));
		
		SetTime(GetItem(doc,"T_M"));
	}
	
	protected void SetTime(string time_id)
	{
		// Slot ids run from "0" to "19", the same indexes overview_common1 uses for grid rows; "3"
		// shows "08:00 - 09:00". Any other id leaves the Time box unchanged.
		switch(time_id)
		{
			case "0":  set_textbox("Time","00:00 - 06:00");break;
			case "1":  set_textbox("Time","06:00 - 07:00");break;
			case "2":  set_textbox("Time","07:00 - 08:00");break;
			case "3":  set_textbox("Time","08:00 - 09:00");break;
			case "4":  set_textbox("Time","09:00 - 10:00");break;
			
			case "5":  set_textbox("Time","10:00 - 11:00");break;
			case "6":  set_textbox("Time","11:00 - 12:00");break;
			case "7":  set_textbox("Time","12:00 - 13:00");break;
			case "8":  set_textbox("Time","13:00 - 14:00");break;
			case "9":  set_textbox("Time","14:00 - 15:00");break;
			
			case "10": set_textbox("Time","15:00 - 16:00");break;
			case "11": set_textbox("Time","16:00 - 17:00");break;
			case "12": set_textbox("Time","17:00 - 18:00");break;
			case "13": set_textbox("Time","18:00 - 19:00");break;
			case "14": set_textbox("Time","19:00 - 20:00");break;
			
			case "15": set_textbox("Time","20:00 - 21:00");break;
			case "16": set_textbox("Time","21:00 - 22:00");break;
			case "17": set_textbox("Time","22:00 - 23:00");break;
			case "18": set_textbox("Time","23:00 - 24:00");break;
			case "19": set_textbox("Time","Any time");break;	

		}
	}

	//\u63D0\u4EA4\u6309\u94AE
	protected void OnAdd(object s,EventArgs e)
	{
		// Without a full licence, saving is checked against within_limit(50); when refused, the
		// hidden "max" message goes to the Msg label.
		if(!MessageNum(50))
		{
			show_hidden_value_on_lable("max","Msg");
			return;
		}	
		// An empty infoid means a new entry under SCH_DATA; data_modify fills infoid so the same
		// button updates the existing record.
		if(get_hidden_value("infoid")=="")
			on_add_with_pid(SCH_DATA,CreateInfo());
		else
			on_modify(get_hidden_value("infoid"),CreateInfo());
	}

	protected virtual void OnModify2(object s,EventArgs e)
	{

		// Clearing the Content box and saving deletes the record instead of storing an empty
		// entry.
		if(get_textbox("Content")!="")
		{
			on_modify(get_hidden_value("infoid"),CreateInfo());
		}
		else
		{
			delete_information(get_hidden_value("infoid"));
			show_hidden_value_on_lable("suc","Msg");
		}
	}


}
}
