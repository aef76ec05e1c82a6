/*
 * Accepts TCP connections on the configured port and parses each handshake into public fields that
 * ControllerClient reads. It works as a one-slot handoff: a connection is accepted only while
 * hasnew is false. hasnew is set only after the fields are filled and the reply is sent, and the
 * consumer clears it to free the slot.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace VmIOServices
{
    public class vmTcpListener : IXRANEX.lib0
    {
        private StreamWriter sw;
        public bool hasnew = false;
        public string ControllerID;
        public Socket socket;
        public string username;
        public string password;
        public string company = "Trial";
        private bool[] bRunning;
        private int port;
        public short LinkType = 0;
        public vmTcpListener(bool[] bRunning, int port, StreamWriter sw)
        {
            this.sw = sw;
            this.bRunning = bRunning;
            this.port = port;
            Thread threadLs = new Thread(new ThreadStart(this.thread));
            threadLs.Start();
        }
        public void thread()
        {
            TcpListener tcpListener = new TcpListener(IPAddress.Any, port);
            byte[] bytes = new byte[128];
            try
            {
                tcpListener.Start();
            }
            catch (Exception)
            {
                // If the listener cannot start, for example because the port is in use, the thread
                // ends and no connection is accepted.
                return;
            }
            while (bRunning[0])
            {
                if (!hasnew)
                    if (tcpListener.Pending())
                    {
                        Socket clientSocket = tcpListener.AcceptSocket();
                        try
                        {
                            // The whole handshake must arrive in one Receive of at most 128 bytes.
                            clientSocket.Receive(bytes);
                            socket = clientSocket;
                            // Offsets: a username of length 2 puts the password length at offset
                            // 5; a password of length 2 then puts the link type at 10 and the
                            // controller ID at 12.
                            Int16 u_len = BitConverter.ToInt16(bytes, 0);
                            Int16 p_len = BitConverter.ToInt16(bytes, 2 + u_len + 1);
                            username = BytesToString(bytes, 0);
                            password = BytesToString(bytes, 2 + u_len + 1);
                            LinkType = BitConverter.ToInt16(bytes, 2 + u_len + 1 + 2 + p_len + 1);
                            ControllerID = BytesToString(bytes, 2 + u_len + 1 + 2 + p_len + 1 + 2);
                            byte[] buf = new byte[1000];
                            // The reply is 170 followed by the company string, which
                            // VmConnectionThread checks for.
                            buf[0] = 170;
                            int ic = StringToBytes(buf, 1, company);
                            try
                            {
                                clientSocket.Send(buf, ic, SocketFlags.None);
                            }
                            catch (Exception)
                            {
                            }
                            hasnew = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                Thread.Sleep(100);
            }
        }

    }
}
