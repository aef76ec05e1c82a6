/*
 * Builds the alarm-side controller table and publishes it in application state, then starts one
 * VmThreadServerController for each enabled controller, passing it the shared alarm socket list
 * and that controller's index. Offset 1 reads each controller's enabled flag from column 5 and
 * connects to its configured port plus 1.
 */
using System.Net.Sockets;
using System.Data.OleDb;
using System.IO;
using System.Collections;
using System.Web;

namespace VmIOServices
{
    public class ControllerServer
    {
        public ControllerServer(bool[] bRunning, object DA, StreamWriter sw, ArrayList AlarmList1, HttpApplication app)
        {
            vmTcpControllers Controllers = new vmTcpControllers(bRunning, 1, DA, sw);
            app.Application["VM_Controllers_Alarm"] = Controllers;
            for (int i = 0; i < Controllers.Num; i++)
            {
                VmThreadServerController workerLs = new VmThreadServerController(bRunning, DA, sw, AlarmList1);
                workerLs.I = i;
                workerLs.Controllers = Controllers;
                workerLs.StartThread();
            }
        }
     }
}
