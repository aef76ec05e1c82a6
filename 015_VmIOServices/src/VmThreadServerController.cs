using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace VmIOServices
{
	public class VmThreadServerController: VmDataLinkProcess
	{
		private StreamWriter sw;
		/// <summary>
		/// Only element 0 is filled; SetDouble is given a count of 1.
		/// </summary>
		private double[] alarm_values=new double[2];
		/// <summary>
		/// Two zero bytes, sent as the failure reply.
		/// </summary>
		private byte[] flag0=BitConverter.GetBytes((short)0);

		/// <summary>
		/// 各个功能线程的开关变量
		/// </summary>
		public bool[] bRunning; 

		public int I;
		public vmTcpControllers Controllers;
		public ArrayList AlarmList1;
		public VmThreadServerController(bool[] bRunning,object DA,StreamWriter sw,ArrayList AlarmList1)
		{
			this.AlarmList1=AlarmList1;
			this.sw=sw;
			this.bRunning=bRunning;
			this.DA=DA;
		}

		public void thread()
		{
			while(bRunning[0])
			{
				bool bSocketExit=false;
				// Unless cnn[I] is 1, nothing is read and the loop sleeps 100 ms.
				if(Controllers.cnn[I]==1)
				{
					lock(Controllers.sk[I])
					{
						// A zero timeout makes Poll return at once. It also reports readable when
						// the peer has closed, so a Receive of 0 bytes clears bSocketExit again.
						if(Controllers.sk[I].Poll(0,SelectMode.SelectRead))
						{
							bSocketExit=true;
							try
							{
								if(Controllers.sk[I].Receive(bytes)==0) bSocketExit=false;
							}
							catch(Exception)
							{
								bSocketExit=false;
							}
						}
					}
					if(bSocketExit)
					{
						// Despite its name, bSocketExit true here means a request was received.
						int code=BitConverter.ToInt16(bytes,0);
						try
						{
						switch(code)
						{
							case 1:
								// Code 1 gets a ten-byte reply: the value 10 in the first two
								// bytes, then eight zeros.
								base.Int16ToBytes(bytes,0,10);
								for(int i=0;i<8;i++) bytes[2+i]=0;
								try
								{
									Controllers.sk[I].Send(bytes,10,SocketFlags.None);
								}
								catch(Exception)
								{
								}
								break;
							case 21:
								// The alarm value is the double at bytes 2 to 9 of the request.
								double AlarmData=BitConverter.ToDouble(bytes,2);
								alarm_values[0]=AlarmData;
								int nlen=0;
								// nlen is the running write offset; the packet is code 21, this
								// controller's id, then the one alarm value.
								nlen=base.SetInt(bytes,nlen,21);
								nlen=base.SetName(bytes,nlen,Controllers.id[I]);
								nlen=base.SetDouble(bytes,nlen,alarm_values,1);

								if(sw!=null)
								{
									sw.WriteLine(DateTime.Now.ToLongTimeString()+" Alarm: "+AlarmData.ToString());
									sw.Flush();
								}
								// Sockets whose Send fails are collected here and removed only
								// after the loop, so the index loop over AlarmList1 skips no
								// entries.
								ArrayList AlarmListEx=new ArrayList();
								int any_removed=0;
								lock(AlarmList1)
								{
									for(int i=0;i<AlarmList1.Count;i++)
									{
										System.Net.Sockets.Socket ss=(System.Net.Sockets.Socket)AlarmList1[i];
										try
										{
											ss.Send(bytes,nlen,SocketFlags.None);
										}
										catch(Exception)
										{
											AlarmListEx.Add(ss);
											any_removed=1;
											try
											{
												string ip="";
												try
												{
													ip=((System.Net.IPEndPoint)ss.RemoteEndPoint).Address.ToString();
												}
												catch(Exception)
												{
												}
												if(sw!=null)
												{
													sw.WriteLine(DateTime.Now.ToLongTimeString()+" Close "+ip+" Alarm");
													sw.Flush();
												}
												ss.Shutdown(SocketShutdown.Both);
												ss.Close();
											}
											catch(Exception)
											{
											}
										}
									}
									if(any_removed==1)
									{
										for(int i=0;i<AlarmListEx.Count;i++)
										{
											System.Net.Sockets.Socket ss=(System.Net.Sockets.Socket)AlarmListEx[i];
											AlarmList1.Remove(ss);
										}
									}
								}
								break;

							case 61:
								int data_count=get_dbdatas();
								// Each value takes 8 bytes after a 4-byte header; 3 values give 28
								// bytes.
								if(data_count>0)
									Controllers.sk[I].Send(bytes,4+data_count*8,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
							case 62:
								int put_result=put_dbdatas();
								if(put_result>0)
									Controllers.sk[I].Send(bytes,2,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
							case 63:
								int put16_result=put_dbdatas16();
								if(put16_result>0)
									Controllers.sk[I].Send(bytes,2,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
							case 65:
								int newLength=get_dbtext();
								// A length of 0 is still a valid reply; 5 gives 4+5+1 = 10 bytes.
								if(newLength>=0)
									Controllers.sk[I].Send(bytes,4+newLength+1,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
							case 66:
								int put_text_result=put_dbtext();
								if(put_text_result>0)
									Controllers.sk[I].Send(bytes,2,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
							case 72:
								int reply_length=get_dbdatas16();
								if(reply_length>0)
									Controllers.sk[I].Send(bytes,reply_length,SocketFlags.None);
								else
									Controllers.sk[I].Send(flag0);
								break;
						}
						}
						catch(Exception)
						{
							// Any exception while dispatching is answered with flag0.
							try
							{
								Controllers.sk[I].Send(flag0);
							}
							catch(Exception)
							{
							}
						}
					}
				} 
				// The loop sleeps only when nothing was handled, so back-to-back requests are
				// served without delay.
				if(!bSocketExit)
					System.Threading.Thread.Sleep(100);
			}
		}

		public void StartThread()
		{
			// Each call starts another thread running the same loop on the same socket and buffer.
			System.Threading.Thread thread1=new System.Threading.Thread(new ThreadStart(thread));
			thread1.Start();
		}

	}
}
