/*
 * Edits one system record under TXI_LOWPOOL that stores a first year and an amount as XML.
 * init_page loads the Y_Y and A_M items of the first matching row into the FirstYear and Amount
 * boxes. OnModify saves the boxes back through CreateInfo, or shows a message when MessageNum(50)
 * is false.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using IXRANEX;
namespace VmTaxableIncome
{
	public class sys_low_value_pool : common0
	{
		protected override void init_page()
		{
			DataTable dt = get_table("select Information from "+TableName()+" where PID="+TXI_LOWPOOL);
			if(null != dt && dt.Rows.Count > 0) 
			{
				XmlDocument xml = get_xml_information(dt.Rows[0]);
				set_textbox("FirstYear",GetItem(xml,"Y_Y"));
				set_textbox("Amount",GetItem(xml,"A_M"));
			}
		}

		protected override string CreateInfo()
		{
			XmlDocument xml = new XmlDocument();
			string s = "<root></root>";
			// CreateInfo builds a new root document on every call, so items in the stored XML
			// other than Y_Y and A_M are not carried over on save.
			xml.Load(new System.IO.StringReader(s));
			AddItem(xml,"Y_Y",get_textbox("FirstYear"));
			AddItem(xml,"A_M",get_textbox("Amount"));			
			
			System.IO.StringWriter sw =(new System.IO.StringWriter());
			xml.Save(sw);
			return(sw.ToString());				
		}

		protected override void OnModify(object s, EventArgs e)
		{
			if(!MessageNum(50)) show_hidden_value_on_lable("max","Msg");
			else on_modify_system(TXI_LOWPOOL,CreateInfo());			
		}

	}
}
