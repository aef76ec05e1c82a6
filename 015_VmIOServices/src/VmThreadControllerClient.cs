/*
 * Relays one data-side client connection to its controller. Each message received from the client
 * is forwarded whole on the controller socket. The reply is read as a two-byte length followed by
 * the rest and sent back complete. The session ends, closing the client, when the client stops
 * sending or closes, when the controller is not connected or fails, or when a reply is incomplete.
 * Exchanges lock Controllers.sk[I], the object the vmTcpControllers keepalive also locks, so
 * relayed traffic and knocks do not interleave.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;


using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace VmIOServices
{
    public class VmThreadControllerClient:IXRANEX.lib0
    {
        public object DA;
        public bool[] bRunning;
        public int I;
        public vmTcpControllers Controllers;
        private StreamWriter sw;
        /// <summary>
        /// Set by ControllerClient, which hands over the accepted socket before calling
        /// StartThread.
        /// </summary>
        public Socket client = null;
        byte[] bytes = new byte[10000];
        public VmThreadControllerClient(bool[] bRunning,object DA,StreamWriter sw)
        {
            this.sw = sw;
            this.bRunning = bRunning;
            this.DA = DA;
        }

        public void thread()
        {
            string ip = "";
            try
            {
                ip = ((IPEndPoint)client.RemoteEndPoint).Address.ToString();
            }
            catch (Exception) { }
            if (sw != null)
            {
                sw.WriteLine(DateTime.Now.ToLongTimeString() + " Open  " + ip + " Data ---" + Controllers.id[I]);
                sw.Flush();
            }
            try
            {
                client.Blocking = true;
                // With a 120000 ms (two-minute) timeout, a silent client makes Receive throw, and
                // the loop treats that as a closed connection.
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout,120000);
            }
            catch (Exception) { }
            while (bRunning[0])
            {
                int nl = 0;
                int ici = 0;
                try
                {
                    nl = client.Receive(bytes);
                }
                catch (Exception) 
                { 
                    nl = 0; 
                }
                if (nl == 0)
                {
                    if (sw != null)
                    {
                        sw.WriteLine(DateTime.Now.ToLongTimeString()+" Could not receive from client" );
                        sw.Flush();
                    }
                    break;
                }
                lock (Controllers.sk[I])
                {
                    try
                    {
						if(Controllers.cnn[I]==1)
						{
							// Recording traffic tells the vmTcpControllers keepalive that this
							// controller was used, so it skips its next knock.
							Controllers.knock[I] = true;
							Controllers.sk[I].Send(bytes, nl, SocketFlags.None);
							int rl = Controllers.sk[I].Receive(bytes, 0, 2, SocketFlags.None);
							Int16 len = BitConverter.ToInt16(bytes, 0);
							if (len > 2)
							{
								// Up to ten more reads fill the reply; with len 100 and 40 bytes
								// arriving per read, rl goes 2, 42, 82, 100.
								for (int ih = 0; ih < 10; ih++)
								{
									rl = rl + Controllers.sk[I].Receive(bytes, rl, len - rl, SocketFlags.None);
									if (rl == len)
										break;
								}
							}
							ici = rl;
							// A reply shorter than its declared length ends the session; a
							// declared length of 2 forwards just the header, while 0 or 1 yields 0
							// because two bytes were already read.
							if (ici != len) ici = 0;
						}
                    }
                    catch (Exception ex1)
                    {
                        ici = 0;
                        Controllers.knock[I] = false;
                        // Flagging bad makes the vmTcpControllers thread close this controller
                        // socket so a later pass reconnects it.
                        Controllers.bad[I] = true;
                        if (sw != null)
                        {
                            sw.WriteLine(DateTime.Now.ToLongTimeString() + " controller send/receive " + ex1.Message);
                            sw.Flush();
                        }
                    }
                }
                if (ici > 0)
                {
                    try
                    {
                        client.Send(bytes, ici, SocketFlags.None);
                    }
                    catch (Exception) 
                    { 
                        // nl is reused as a failure flag, so a failed send to the client ends the
                        // session.
                        nl = 0;
                    }
                    if (nl == 0)
                    {
                        if (sw != null)
                        {
                            sw.WriteLine(DateTime.Now.ToLongTimeString()+" Could not send to client" );
                            sw.Flush();
                        }
                        break;
                    }
                }
                else
                    break;
            }
            try
            {
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
            catch (Exception) { }
            if (sw != null)
            {
                sw.WriteLine(DateTime.Now.ToLongTimeString()+" Close "+ip+" Data ---"+Controllers.id[I]);
                sw.Flush();
            }
        }        
        public void StartThread()
        {
            Thread threadLs = new Thread(new ThreadStart(this.thread));
            threadLs.Start();
        }
    }
}
