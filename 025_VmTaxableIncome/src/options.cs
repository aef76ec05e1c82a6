/*
 * Lets a super user choose the month the financial year starts: the page loads F_M from the
 * TXI_OPTS row into the first_month list if that row exists, and Submit saves the list's value
 * back through on_modify_system.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Xml;

namespace VmTaxableIncome
{
    /// <summary>
    /// The options record 101153: F_M, the month the financial year starts (1 or 7), which
    /// detail_taxable_income reads. Written as 007's options page writes its own.
    /// </summary>
    public class options : common0
    {
        public void OnSubmit (Object s, EventArgs e)
        {
            if (!may_super())
                return;

            on_modify_system (TXI_OPTS,CreateInfo());
        }

        override protected void init_page ()
        {
            // With no stored row the list keeps whatever selection the page itself gives it.
            DataRow dr = get_row (TXI_OPTS);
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
            // Each save writes a document with F_M as its only item, serialized to a string for
            // on_modify_system.
            XmlDocument doc = new XmlDocument();
            doc.Load(new System.IO.StringReader("<root></root>"));
            AddItem(doc,"F_M",get_dropdownlist("first_month"));

            System.IO.StringWriter sw = new System.IO.StringWriter();
            doc.Save(sw);
            return sw.ToString();
        }
    }
}
