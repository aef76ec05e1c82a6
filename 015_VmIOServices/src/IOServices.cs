/*
 * Creates the state shared by both sides of the service and then starts them: the data side
 * through ControllerClient and the alarm side through ControllerServer. Both sides get one stop
 * flag, one log writer and one alarm socket list.
 */
using System.Data.OleDb;
using System.Net.Sockets;
using System.IO;
using System.Web;
using System.Collections;
using System.Web.UI.WebControls;
using ServerControllerDataLink;
namespace VmIOServices
{
    public class IOServices
    {
        /// <summary>
        /// A one-element array is shared by reference with every worker, so a change to element 0
        /// is seen by every loop that tests bRunning[0].
        /// </summary>
        bool[] bRunning = new bool[1];
        object DA;
        StreamWriter sw;
        System.Collections.ArrayList AlarmList1 = new System.Collections.ArrayList();
        HttpApplication app;
        public IOServices(HttpApplication app, object DA)
        {
            this.app = app;
            this.DA = DA;
            bRunning[0] = true;
            // The StreamWriter(string) constructor creates db/iolog.txt under the application
            // root, overwriting any existing file.
            sw = new StreamWriter(HttpRuntime.AppDomainAppPath + "db/iolog.txt");
            new ControllerClient(bRunning, DA, sw, AlarmList1, app);
            new ControllerServer(bRunning, DA, sw, AlarmList1, app);
        }
    }
}
