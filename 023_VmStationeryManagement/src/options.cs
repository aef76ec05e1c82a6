/*
 * Edits the options record with PID STA_OPTS, which stores a department id under S_T. The page
 * shows that id as a department name and converts the typed name back to an id on submit. The
 * Submit button is disabled when may_super is false.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;


namespace VmStationeryManagement
{
   public class options : VmStationeryManagement.common0
      {
	protected override void init_page()
	{
            DataTable dta=get_table("select Information from "+TableName()+" Where PID="+STA_OPTS);	
		if(dta.Rows.Count>0){
                    XmlDocument doc=this.get_xml_information(dta.Rows[0]);
                    this.set_textbox("Staff",this.get_department_name(GetItem(doc,"S_T")));
			  
		}

		if(!this.may_super()){
			Button bt=(Button)this.FindControl("Submit");
			bt.Enabled=false;
		}
	}


        protected override void CreateInfo(XmlDocument doc)
        {
            AddItem(doc,"S_T",this.get_department_id(this.get_textbox("Staff")).ToString());
        }
        public void OnSubmit(object s, EventArgs e)
	{
            int id=this.get_department_id(this.get_textbox("Staff"));
            // An id of 0 is rejected with a message, and nothing is saved.
            if(id==0)this.set_label("Msg","Wrong department.");
            else this.on_modify_system(STA_OPTS,CreateInfo());
	}
  }
}
