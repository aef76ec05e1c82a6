/*
 * Maintains TCP connections from this server to each enabled controller in the stored
 * configuration and keeps them alive. The constructor parses the configuration into parallel
 * arrays indexed by controller. It then starts a thread that, every 100 ms, reopens disconnected
 * controllers after their relink time, closes those flagged bad and knocks idle ones. Connection
 * attempts run on VmConnectionThread objects, which share the cnn, opening and sk arrays by
 * reference and report success by setting cnn to 1. Relay threads read cnn, set bad and knock, and
 * lock each sk element.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Data.OleDb;
using System.Threading;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VmIOServices
{
    public class vmTcpControllers: common0
    {
        /// <summary>
        /// 0 for the data side and 1 for the alarm side; it moves the enabled-flag column from 4 to
        /// 5 and is added to each configured port when connecting.
        /// </summary>
        public int port_offset;
        public bool[] bRunning;
        public int Num;
        public string[] id;
        public string[] ip;
        public int[] port;
        public string[] username;
        public string[] password;
        public int[] Relinktime;

        /// <summary>
        /// Set by relay threads when they carry traffic; a controller that had traffic during the
        /// last keepalive interval is not knocked.
        /// </summary>
        public bool[] knock;
        /// <summary>
        /// Set when a send fails; the maintenance thread then closes the socket and returns the
        /// controller to the disconnected state.
        /// </summary>
        public bool[] bad;
        /// <summary>
        /// 1 once a VmConnectionThread has completed the handshake, 0 otherwise.
        /// </summary>
        public int[] cnn;
        public Socket[] sk;
        public object DA;
        private StreamWriter sw;
        /// <summary>
        /// 1 while a VmConnectionThread is running for that index, which stops TryOpen and the
        /// maintenance loop from starting a second attempt.
        /// </summary>
        private int[] opening;
        private long[] last_reopen;
        private long[] last_knock;

        /// <summary>
        /// Two-byte keepalive value sent on idle controller sockets.
        /// </summary>
        byte[] knock_controller = System.BitConverter.GetBytes((Int16)6);
        byte[] bytes = new byte[4096];

        public vmTcpControllers(bool[] bRunning, int port_offset, object DA, StreamWriter sw)
        {
            this.port_offset = port_offset;
            this.sw = sw;
            this.bRunning = bRunning;
            this.DA = DA;
            controller_config();
            Thread threadLs = new Thread(new ThreadStart(this.thread));
            threadLs.Start();
        }
        public int Index(string ControllerID)
        {
            // Linear search over the enabled controllers; returns -1 if the ID is absent, and with
            // duplicate IDs the first match wins.
            for (int i = 0; i < Num; i++)
                if (this.id[i] == ControllerID)
                    return i;
            return -1;
        }
        private string GetItem(string line, int index)
        {
            string[] items = line.Split(';');
            // Lines with fewer than three items, such as blank lines, and columns beyond the end
            // both read as "0", so those lines count as disabled.
            if (items.Length < 3 || index >= items.Length) return "0";
            string item = items[index];
            item = item.TrimEnd();
            item = item.TrimStart();
            return item;
        }
        private int GetNum(string[] lines, int offset)
        {
            int Num = 0;
            // Scanning starts at the second line because the first line holds the listener port.
            for (int i = 1; i < lines.Length; i++)
            {
                string enabled = GetItem(lines[i], 4 + offset);
                if (enabled == "1") Num++;
            }
            return Num;
        }
        private void GetStr(string[] buf, string[] lines, int index, int offset)
        {
            int Num = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                string enabled = GetItem(lines[i], 4 + offset);
                if (enabled == "1")
                {
                    // Fills buf in the order of the enabled lines, so the same index in every
                    // array refers to the same controller.
                    buf[Num] = GetItem(lines[i], index);
                    Num++;
                }
            }
        }
        private void GetInt(int[] buf, string[] lines, int index, int offset)
        {
            int Num = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                string enabled = GetItem(lines[i], 4 + offset);
                if (enabled == "1")
                {
                    // A non-numeric port or relink time makes int.Parse throw.
                    buf[Num] = int.Parse(GetItem(lines[i], index));
                    Num++;
                }
            }

        }
        private void controller_config()
        {
            string aspnet_dbcon = (string)this.DA;
            OleDbConnection dbLocalConnection = new OleDbConnection(aspnet_dbcon);
            string info = (string)base.get_db_object("select Information from VM_IOServices where ID=1", dbLocalConnection);
            info = info.Replace("\n", "\r");
            info = info.Replace("\r\r", "\r");
            string[] lines = info.Split('\r');
            // Example: with offset 0, a line holding id, ip, 5000, 3000, 1, 0 is enabled and
            // connects on port 5000 with a 3000 ms relink time; with offset 1 it is skipped
            // because column 5 is 0.
            Num = GetNum(lines, port_offset);
            id = new string[Num];
            ip = new string[Num];
            port = new int[Num];
            Relinktime = new int[Num];
            username = new string[Num];
            password = new string[Num];
            for (int i = 0; i < Num; i++)
            {
                GetStr(id, lines, 0, port_offset);
                GetStr(ip, lines, 1, port_offset);
                GetInt(port, lines, 2, port_offset);
                GetInt(Relinktime, lines, 3, port_offset);
                // Every controller gets the same fixed username and password for the handshake.
                username[i] = "vm";
                password[i] = "vm";
            }
            cnn = new int[Num];
            opening = new int[Num];
            sk = new Socket[Num];
            last_reopen = new long[Num];
            last_knock = new long[Num];
            knock = new bool[Num];
            bad = new bool[Num];
            for (int i = 0; i < Num; i++)
            {
                cnn[i] = 0;
                opening[i] = 0;
                // Starting last_reopen at the current time delays each controller's first
                // connection attempt by its relink time.
                last_reopen[i] = DateTime.Now.Ticks;
                last_knock[i] = DateTime.Now.Ticks;
                knock[i] = false;
                bad[i] = false;
            }
        }
        public void thread()
        {
            while (bRunning[0])
            {
                for (int i = 0; i < Num; i++)
                    if ((cnn[i] == 0) && (opening[i] == 0)) Reopen(i);
                    else if (cnn[i] == 1)
                    {
                        long ticks = DateTime.Now.Ticks;
                        if (bad[i])
                        {
                            // The lock waits for any relay exchange in progress before the socket
                            // is closed.
                            lock (sk[i])
                            {
                                // Setting cnn to 0 makes the next pass schedule a reconnect
                                // through Reopen.
                                cnn[i] = 0;
                                bad[i] = false;
                                try
                                {
                                    sk[i].Shutdown(SocketShutdown.Both);
                                    sk[i].Close();
                                }
                                catch (Exception) { };
                                if (sw != null)
                                {
                                    sw.WriteLine(DateTime.Now.ToLongTimeString() + " close controller " + id[i] + ":" + port_offset);
                                    sw.Flush();
                                }
                            }
                        }
                        else if (ticks - last_knock[i] > 30000000L)
                        {
                            last_knock[i] = ticks;
                            // A relay exchange since the last check already showed traffic, so the
                            // knock is skipped; knock is then cleared for the next interval.
                            if (!knock[i])
                            {
                                lock (sk[i])
                                {
                                    try
                                    {
                                        sk[i].Send(knock_controller);
                                    }
                                    catch (Exception)
                                    {
                                        // A failed knock is handled on a later pass by the bad
                                        // branch above.
                                        bad[i] = true;
                                    }
                                }
                            }
                            knock[i] = false;
                        }
                    }
                Thread.Sleep(100);
            }
            // Reached once bRunning[0] is false: connected sockets are closed and End is logged.
            for (int i = 0; i < Num; i++)
                if (cnn[i] == 1)
                    sk[i].Close();
            if (sw != null)
            {
                sw.WriteLine(DateTime.Now.ToLongTimeString() + " End");
                sw.Flush();
            }
        }
        private void Reopen(int i)
        {
            long ticks = DateTime.Now.Ticks;
            // Relinktime is in milliseconds (10000 ticks each), so 3000 spaces attempts at least 3
            // seconds apart.
            if (ticks - last_reopen[i] > 10000 * Relinktime[i])
            {
                last_reopen[i] = ticks;
                try
                {
                    // Closes the socket left by a previous failed attempt; the first time round
                    // sk[i] is null, and the thrown exception is ignored.
                    sk[i].Close();
                }
                catch (Exception) { };
                TryOpen(i);
            }
        }
        private void TryOpen(int i)
        {
            if (opening[i] == 1) return;
            if (cnn[i] == 1) return;
            // Marked before the thread starts so the next 100 ms pass does not start another
            // attempt.
            opening[i] = 1;
            VmConnectionThread cThread = new VmConnectionThread();
            cThread.sw = sw;
            cThread.i = i;
            cThread.cnn = cnn;
            cThread.opening = opening;
            cThread.sk = sk;
            cThread.id = id;
            cThread.ip = ip;
            cThread.port = port;
            cThread.port_offset = port_offset;
            cThread.username = username;
            cThread.password = password;
            cThread.DA=DA;
            cThread.StartThread();
        }
    }
    /// <summary>
    /// Opens one controller connection on its own thread and performs the handshake. Its arrays are
    /// the ones owned by vmTcpControllers, so its writes to cnn, opening and sk are what the
    /// maintenance loop and the relay threads see.
    /// </summary>
    sealed class VmConnectionThread:IXRANEX.lib0
    {
        public StreamWriter sw;
        public int port_offset;
        public object DA;
        public int i;
        public int[] cnn;
        public int[] opening;
        public Socket[] sk;
        public string[] id;
        public string[] ip;
        public int[] port;
        public string[] username;
        public string[] password;
        byte[] buf = new byte[4096];
        public void thread()
        {
            try
            {
                sk[i] = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Completion is polled: 20 checks 100 ms apart give about 2 seconds before the
                // attempt is abandoned.
                sk[i].BeginConnect(new IPEndPoint(IPAddress.Parse(ip[i]), port[i] + port_offset), null, null);
                int wait_ic=0;
                for (wait_ic = 0; wait_ic < 20; wait_ic++)
                {
                    if (sk[i].Connected)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                if (!sk[i].Connected)
                {
                    // Clearing opening while cnn stays 0 lets Reopen retry after the relink time.
                    opening[i] = 0;
                    return;
                }
                int ic = 0;
                ic = StringToBytes(buf, ic, username[i]);
                ic = StringToBytes(buf, ic, password[i]);
                ic = Int16ToBytes(buf, ic, 50);         //link type VM IOSERVER
                ic = Int16ToBytes(buf, ic, 0);
                sk[i].Send(buf, ic, SocketFlags.None);
                sk[i].Receive(buf);
                // The peer must answer with 170 in the first byte, the same marker vmTcpListener
                // puts first in its handshake reply.
                if (buf[0] != 170)
                {
                    opening[i] = 0;
                    return;
                }
                try
                {
                    sk[i].Blocking = true;
                    // A 500 ms receive timeout bounds each relay Receive, so a silent controller
                    // makes the relay throw and flag it bad.
                    sk[i].SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 500);
                }
                catch(Exception){}
                string company = BytesToString(buf, 1);
                if (company == "Trial") company = "Trial only";
                if (sw != null)
                {
                    sw.WriteLine(DateTime.Now.ToLongTimeString() + " Open  controller " + id[i] + ":" + port_offset);
                    sw.Flush();
                }
                // Setting cnn before clearing opening avoids a moment where both are 0, which
                // would let the maintenance loop start a second attempt on a live connection.
                cnn[i] = 1;
                opening[i] = 0;
            }
            catch (Exception)
            {
                // Any exception, such as an unparsable ip, leaves the controller disconnected for
                // a later retry.
                cnn[i] = 0;
                opening[i] = 0;
            }
        }
        public void StartThread()
        {
            Thread threadLs = new Thread(new ThreadStart(this.thread));
            threadLs.Start();
        }
    }
}
