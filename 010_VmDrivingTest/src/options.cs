/*
 * Edits the DRT_OPTS settings: three departments, stored in the XML information as IDs under P_T,
 * S_T and P_S, and a directory stored under D_Y. The page shows the departments by name and
 * converts the names back to IDs with get_department_id when saving. Users for whom may_super is
 * false get a disabled Submit button.
 */
namespace VmDrivingTest
{
using System;
using System.Xml;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class options : common0
{
    protected override void init_page()
    {
        DataRow dr = get_row(DRT_OPTS);
        
        if(dr != null)
        {
            XmlDocument xdoc = get_xml_information(dr);
            set_textbox("Patient", get_department_name(GetItem(xdoc,"P_T")));
            set_textbox("Staff", get_department_name(GetItem(xdoc,"S_T")));
            set_textbox("Parameters", get_department_name(GetItem(xdoc,"P_S")));
            set_textbox("Directory", GetItem(xdoc,"D_Y"));
        }
        if (!may_super())
        {
            Button Submit = (Button)FindControl("Submit");
            Submit.Enabled = false;
        }
    }

    protected override void CreateInfo(XmlDocument doc)
    {
        AddItem(doc,"P_T",get_department_id(get_textbox("Patient")).ToString());
        AddItem(doc,"S_T",get_department_id(get_textbox("Staff")).ToString());
        AddItem(doc,"P_S",get_department_id(get_textbox("Parameters")).ToString());
        AddItem(doc,"D_Y",get_textbox("Directory"));
    }

    public void OnSubmit(Object s, EventArgs e)
    {
        int P_T = get_department_id(get_textbox("Patient"));
        int S_T = get_department_id(get_textbox("Staff"));
        int P_S = get_department_id(get_textbox("Parameters"));
        
        // A result of 0 means the name matched no department; if any of the three is 0, nothing is
        // saved and only the message is set.
        if (P_T == 0 || S_T == 0 || P_S == 0)
            set_label("Msg", "Wrong department.");
        else
            on_modify_system(DRT_OPTS, CreateInfo());
    }
}
}
