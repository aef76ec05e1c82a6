/*
 * Accepts connections whose handshake a vmTcpListener has already parsed, and routes each one by
 * link type. Type 50 sockets for a known, connected and healthy data-side controller go to a new
 * VmThreadControllerClient relay thread. Type 51 sockets join the shared alarm socket list, and
 * every other socket is closed. Routing runs on a background thread started by the constructor,
 * which polls the listener every 100 ms. About once a minute it sends a two-byte value to each
 * alarm socket and drops the sockets whose send throws.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Data.OleDb;
using System.Net;
using System.Threading;
using System.Collections;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Web;

namespace VmIOServices
{
    public class ControllerClient: common0
    {
        public object DA;
        public bool[] bRunning;
        private StreamWriter sw;
        private ArrayList AlarmList1;
        private HttpApplication app;
        /// <summary>
        /// Two-byte probe value sent to every alarm socket by alarm_knock_client.
        /// </summary>
        byte[] knock_alarm_client = System.BitConverter.GetBytes((Int16)22);
        public ControllerClient(bool[] bRunning, object DA, StreamWriter sw, ArrayList AlarmList1, HttpApplication app)
        {
            this.app = app;
            this.sw = sw;
            this.bRunning = bRunning;
            this.DA = DA;
            this.AlarmList1 = AlarmList1;
            Thread threadLs = new Thread(new ThreadStart(this.thread));
            threadLs.Start();
        }
        private void thread()
        {
            vmTcpListener Listener = new vmTcpListener(bRunning, GetPort(), sw);
            // Offset 0 selects the data-side controllers: column 4 of each configuration line is
            // their enabled flag, and their configured ports are used unchanged.
            vmTcpControllers Controllers = new vmTcpControllers(bRunning, 0, DA, sw);
            // Published in application state so other code can reach the same controller table
            // that the relay threads use.
            app.Application["VM_Controllers_Data"] = Controllers;
            int i = 0;
            while (true)
            {
                
                // The listener accepts no new connection while hasnew is true, so the fields read
                // below stay fixed until hasnew is cleared at the end of this block.
                if (Listener.hasnew)
                {
                    // When Lp returns false the connection is not routed, and its socket is closed
                    // below.
                    if (Lp(app))
                        if (Listener.LinkType == 50)
                        {
                            // Index returns -1 for an unknown ControllerID, and that socket is
                            // then closed below.
                            int j = Controllers.Index(Listener.ControllerID);
                            if (j != -1)
                                if ((Controllers.cnn[j] == 1) && (!Controllers.bad[j]))
                                {
                                    VmThreadControllerClient workerLs = new VmThreadControllerClient(bRunning, DA, sw);
                                    // Ownership of the socket moves to the relay thread; clearing
                                    // Listener.socket keeps the Close below from shutting it.
                                    workerLs.client = Listener.socket;
                                    Listener.socket = null;
                                    workerLs.I = j;
                                    workerLs.Controllers = Controllers;
                                    workerLs.StartThread();
                                }
                        }
                        else if (Listener.LinkType == 51)
                        {
                            // AlarmList1 is also passed to the VmThreadServerController threads
                            // started by ControllerServer and is scanned by alarm_knock_client, so
                            // it is changed here only under its own lock.
                            lock (AlarmList1)
                            {
                                AlarmList1.Add(Listener.socket);
                                string ip = "";
                                try
                                {
                                    ip = ((IPEndPoint)Listener.socket.RemoteEndPoint).Address.ToString();
                                }
                                catch (Exception) { }
                                if (sw != null)
                                {
                                    sw.WriteLine(DateTime.Now.ToLongTimeString() + " Open  " + ip + " Alarm");
                                    sw.Flush();
                                }
                                Listener.socket = null;
                            }
                        }
                    // Only sockets not claimed above are still set at this point, and they are
                    // closed.
                    if (Listener.socket != null) Listener.socket.Close();
                    // Cleared last so the listener accepts the next connection only after this one
                    // is fully handled.
                    Listener.hasnew = false;
                }
                Thread.Sleep(100);
                i++;
                // With 100 ms sleeps, 601 passes go by before the counter exceeds 600, so the
                // alarm sockets are probed roughly every 60 seconds.
                if (i > 600)
                {
                    i = 0;
                    alarm_knock_client();
                }
            }
        }
        private void alarm_knock_client()
        {
            // Failed sockets are collected and removed after the loop, because removing them
            // inside the index-based loop would shift the list and skip the next socket.
            ArrayList RemoveList=new ArrayList();
            int any_removed=0;
            lock (AlarmList1)
            {
                for (int i = 0; i < AlarmList1.Count; i++)
                {
                    Socket sk = (Socket)AlarmList1[i];
                    try
                    {
                        sk.Send(knock_alarm_client);
                    }
                    catch (Exception)
                    {
                        RemoveList.Add(sk);
                        any_removed=1;
                        try
                        {
                            string ip = "";
                            try
                            {
                                ip = ((IPEndPoint)sk.RemoteEndPoint).Address.ToString();
                            }
                            catch (Exception) { }
                            if (sw != null)
                            {
                                sw.WriteLine(DateTime.Now.ToLongTimeString() + " Close " + ip + " Alarm");
                                sw.Flush();
                            }
                            sk.Shutdown(SocketShutdown.Both);
                            sk.Close();
                        }
                        catch (Exception) { }
                    }
                }
                if (any_removed == 1)
                {
                    for (int i = 0; i < RemoveList.Count; i++)
                    {
                        Socket sk=(Socket)RemoveList[i];
                        AlarmList1.Remove(sk);
                    }
                }
            }
        }
        /// <summary>
        /// Uses DA as an OLE DB connection string, takes the first line of the stored configuration
        /// text and parses it as the port; for text "5000 \r\nC1;..." the line trims to "5000" and
        /// gives 5000, while an empty or non-numeric first line makes int.Parse throw.
        /// </summary>
        private int GetPort()
        {
            string aspnet_dbcon = (string)this.DA;
            OleDbConnection dbLocalConnection = new OleDbConnection(aspnet_dbcon);
            string info = (string)base.get_db_object("select Information from VM_IOServices where ID=1", dbLocalConnection);
            // Turning LF into CR and then CRCR into CR makes a CRLF line end split as one
            // separator rather than leaving an empty line between entries.
            info = info.Replace("\n", "\r");
            info = info.Replace("\r\r", "\r");
            string[] lines = info.Split('\r');
            string line = lines[0];
            line = line.TrimEnd();
            line = line.TrimStart();
            return int.Parse(line);
        }
    }
}
