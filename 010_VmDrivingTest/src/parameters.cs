/*
 * Loads a simulator's parameter file, chosen from a drop-down list filled from DRT_SMLS, and shows
 * its values in textboxes. Picking an entry reads simulator_<selection>.txt from the application
 * folder, under the D_Y directory from DRT_OPTS when one is set. Each recognised name=value line
 * is copied into its textbox. The PatientDetail button is enabled only when a patient ID was
 * loaded, and it opens the record in the P_T table whose P_I_C item matches that ID.
 */
namespace VmDrivingTest
{
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

public class parameters : common0
{
    protected override void init_page()
    {
        set_info_to_list(DRT_SMLS, "Simulator", "sel");
        disable_button("PatientDetail");
    }

    protected void OnSimulatorChanged(Object s, EventArgs e)
    {
        DropDownList Select = (DropDownList)FindControl("Simulator");
        
        // Index 0 is skipped, so choosing the first entry leaves every field and the button as
        // they were.
        if (Select.SelectedIndex != 0)
        {
            simulator_file();
            // This runs after simulator_file, so it tests the ID just read; a file that cannot be
            // opened clears the ID and so disables the button.
            if (get_textbox("PatientID") == "")
                disable_button("PatientDetail");
            else
                enable_button("PatientDetail");
        }
    }

    public void OnPatientDetail(Object s, EventArgs e)
    {
        string tb_name = get_tb_name0(DRT_OPTS, "P_T");
        open_information_with_tb_pid_tag_value(tb_name, PIC_DATA, "P_I_C", get_textbox("PatientID"));
    }

    private void parameters_parse(string name, string param)
    {
        switch (name)
        {
        case "Patient ID":
            set_textbox("PatientID", param);
            break;
        case "Patient Name":
            set_textbox("PatientName", param);
            break;
        case "Chicane":
            set_textbox("Chicane", param);
            break;
        case "Straight":
            set_textbox("Straight", param);
            break;
        case "Total Time":
            set_textbox("TotalTime", param);
            break;
        case "Number of trucks":
            set_textbox("Truck", param);
            break;
        case "Seed":
            set_textbox("Seed", param);
            break;
        case "Drive":
            set_textbox("Drive", param);
            break;
        case "Result":
            set_textbox("ReportLink1", param);
            break;
        default:
            break;
        }
    }    
    protected void simulator_file()
    {
        set_label("Msg", "");
        string Directory = get_information(DRT_OPTS, "D_Y");
        string path = Request.ApplicationPath;
        
        // Ensures exactly one trailing slash: "/" stays "/", and "/app" becomes "/app/".
        if (path[path.Length-1] != '/')
            path += "/";
        // With path "/app/", D_Y "data" and selection "3", this gives "/app/data/simulator_3.txt";
        // with an empty D_Y it gives "/app/simulator_3.txt".
        if (Directory != "")
            path += Directory + "/simulator_" + get_dropdownlist("Simulator") + ".txt";
        else
            path += Directory + "simulator_" + get_dropdownlist("Simulator") + ".txt";
        
        string Fname = MapPath(path);
        StreamReader Sreader = null;
        
        // If the file cannot be opened, all nine fields are blanked, so no values from a
        // previously chosen simulator remain. "no" and "Msg" are then passed to
        // show_hidden_value_on_lable.
        try
        {
            Sreader = new StreamReader(Fname);
        }
        catch (Exception)
        {
            set_textbox("PatientID", "");
            set_textbox("PatientName", "");
            set_textbox("Chicane", "");
            set_textbox("Straight", "");
            set_textbox("TotalTime", "");
            set_textbox("Truck", "");
            set_textbox("Seed", "");
            set_textbox("Drive", "");
            set_textbox("ReportLink1", "");
            show_hidden_value_on_lable("no", "Msg");
        }
        if (Sreader != null)
        {
            string str = Sreader.ReadLine();
            string[] parts;
            
            while (str != null)
            {
                // Only the text before the first '=' and the text between the first and second '='
                // are used. For example, "Seed=42" puts 42 in Seed, and a line without '=' is
                // ignored. Names must match the switch labels exactly, spaces and case included.
                parts = str.Split(new Char[] {'='});
                if (parts.Length > 1)
                    parameters_parse(parts[0], parts[1]);
                str = Sreader.ReadLine();
            }
            Sreader.Close();
        }
    }
}
}
