/*
 * Shows and saves the month the financial year starts: init_page fills the first_month list from
 * the stored options row when one exists and disables Submit for anyone who is not a super user,
 * and OnSubmit writes the list's choice back as a one-item XML document.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Xml;
using IXRANEX;

namespace DaldaTra
{
    // Options record 100156: F_M, the month the financial year starts (1 or 7), read by
    // detail_taxable_income. Same pattern as 007's options page.
    public class options : common0
    {
        public void OnSubmit (Object s, EventArgs e)
        {
            // A user who is not a super user leaves the record unchanged, whatever the button's
            // state.
            if (!may_super())
                return;
            on_modify_system (BSF_OPTS,CreateInfo());
        }

        override protected void init_page ()
        {
            DataRow dr = get_row (BSF_OPTS);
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
            doc.Load(new System.IO.StringReader("<root></root>"));
            AddItem(doc,"F_M",get_dropdownlist("first_month"));
            System.IO.StringWriter sw = new System.IO.StringWriter();
            doc.Save(sw);
            return sw.ToString();
        }
    }
}
