/*
 * Base page for detail reports. init_page sets the grid page size from the P_S user option minus 3
 * and calls init_page_0 to sort by DDate descending. OnPrintAll sets Flag=1 in js, rebinds with up
 * to 10000 rows on one page, and then restores the page size.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using IXRANEX;

namespace DaldaTra {
    public class detail_common1 : common0 {
        public string js="<Script language=JavaScript>Flag=0;</Script>";

        protected override void init_page() {
            int m=0;
            try {
                // P_S 23 gives 20 rows. A missing or unreadable option leaves m at 0, and then the
                // grid's own size is kept.
                m=int.Parse (get_user_options_item("P_S"))-3;
            } catch(Exception ex){}
            if(m!=0) set_grid_pagesize("grid", m);
            init_page_0(SYS_INFO, "DDate DESC");
        }
        protected void OnPrintAll(Object s, EventArgs e) {
            js="<Script language=JavaScript>Flag=1;</Script>";
            int size=((DataGrid)FindControl("grid")).PageSize;
            set_grid_pagesize("grid", 10000);
            BindData();
            int m=0;
            try {
                m=int.Parse (get_user_options_item("P_S"))-3;
            } catch(Exception ex){}
            // Restores the option size if there is one, and otherwise the size the grid had before
            // printing.
            set_grid_pagesize("grid", m!=0 ? m : size);
        }
    }
}
