/*
 * Lets a super user choose the first month stored in the BGC_OPTS system row; other users see the
 * value but cannot save it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using IXRANEX;

namespace VmBudgetControl
{
	#region options
    public class options : common0
    {
        public void OnSubmit (Object s, EventArgs e)
        {
            // Checked again on submit, because init_page only disables the rendered button.
            if (!may_super())
                return;

            on_modify_system (BGC_OPTS,CreateInfo());
        }

        override protected void init_page ()
        {
            // system information
            DataRow dr = get_row (BGC_OPTS);
            // With no BGC_OPTS row yet, the dropdown keeps its default selection.
            if (dr != null)
            {
                XmlDocument doc = get_xml_information(dr);
                set_dropdownlist ("first_month",GetItem (doc,"F_M"));
            }

            if (!may_super())
            {
                Button but = (Button)FindControl("Submit");
                but.Enabled = false;
            }
        }

        override protected string CreateInfo ()
        {
            XmlDocument doc = new XmlDocument();
            // The saved XML holds a single F_M item under root, the key init_page reads back.
            string m_strOption = "<root></root>";
            doc.Load(new System.IO.StringReader(m_strOption));

            AddItem(doc,"F_M",get_dropdownlist("first_month"));

            System.IO.StringWriter sw = new System.IO.StringWriter();
            doc.Save(sw);			
            return sw.ToString();
        }
    }
	#endregion
}
