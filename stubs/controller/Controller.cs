// Stand-in for a plant controller (a device, not to be had here) for 015_VmIOServices' I/O server.
// It listens on ip:port (data link) and ip:port+1 (alarm link). On each link it reads the server's
// 14-byte hello and answers AA + str company (str = Int16 length, one byte per char, 00); it drops
// the server's 06 00 knocks. Data link: each request is answered by one frame, Int16 total length
// (counting itself) + the request bytes. Alarm link: it sends the orders given on its command line
// or standard input, one message per write, and prints the replies in hex:
//   alarm <value> | hello | get61|get65|get72 <cmd> <param> | put62|put63|put66 <cmd> <param> <v>...
//   (put66 takes the text as one word).  Run: mono Controller.exe <ip> <port> [company] [order...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Controller
{
    readonly TcpListener data, alarm;
    readonly string company;
    readonly List<Socket> links = new List<Socket>();
    Socket alarmLink;
    volatile bool stopped;

    public Controller(string ip, int port, string company = "Stand-in")
    {
        this.company = company;
        data = Listen(ip, port);
        alarm = Listen(ip, port + 1);
        new Thread(() => Accept(data, true)) { IsBackground = true }.Start();
        new Thread(() => Accept(alarm, false)) { IsBackground = true }.Start();
    }

    static TcpListener Listen(string ip, int port)
    {
        TcpListener l = new TcpListener(IPAddress.Parse(ip), port);
        l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        l.Start();
        return l;
    }

    // True once the server holds the alarm link (on port+1).
    public bool AlarmLinked { get { return alarmLink != null; } }

    void Accept(TcpListener l, bool isData)
    {
        while (!stopped)
        {
            Socket s;
            try { s = l.AcceptSocket(); } catch (Exception) { return; }
            lock (links) links.Add(s);
            new Thread(() => Serve(s, isData)) { IsBackground = true }.Start();
        }
    }

    void Serve(Socket s, bool isData)
    {
        try
        {
            Read(s, 14);
            byte[] name = Encoding.ASCII.GetBytes(company);
            MemoryStream m = new MemoryStream();
            m.WriteByte(0xAA);
            m.Write(BitConverter.GetBytes((short)name.Length), 0, 2);
            m.Write(name, 0, name.Length);
            m.WriteByte(0);
            s.Send(m.ToArray());
            if (!isData) { alarmLink = s; return; }
            byte[] buf = new byte[10000];
            while (true)
            {
                int n = s.Receive(buf);
                if (n == 0) { s.Close(); return; }
                int start = 0;
                while (n - start >= 2 && buf[start] == 6 && buf[start + 1] == 0) start += 2;
                if (start == n) continue;
                int len = Math.Min(n - start, 9998);
                byte[] frame = new byte[len + 2];
                Array.Copy(BitConverter.GetBytes((short)(len + 2)), frame, 2);
                Array.Copy(buf, start, frame, 2, len);
                s.Send(frame);
            }
        }
        catch (Exception) { }
    }

    static byte[] Read(Socket s, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0; got < n; )
        {
            int r = s.Receive(b, got, n - got, SocketFlags.None);
            if (r == 0) throw new IOException("link closed");
            got += r;
        }
        return b;
    }

    static void Str(MemoryStream m, string s)
    {
        m.Write(BitConverter.GetBytes((short)s.Length), 0, 2);
        foreach (char c in s) m.WriteByte((byte)c);
        m.WriteByte(0);
    }

    // Sends one order on the alarm link and returns the reply (empty for an alarm).
    public byte[] Order(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string op = w[0];
        int code = op == "alarm" ? 21 : op == "hello" ? 1 : int.Parse(op.Substring(3));
        MemoryStream m = new MemoryStream();
        m.Write(BitConverter.GetBytes((short)code), 0, 2);
        if (code == 21) m.Write(BitConverter.GetBytes(double.Parse(w[1])), 0, 8);
        if (code > 21) { Str(m, w[1]); Str(m, w[2]); }
        if (code == 62 || code == 63)
        {
            m.Write(BitConverter.GetBytes((short)(w.Length - 3)), 0, 2);
            for (int i = 3; i < w.Length; i++)
                m.Write(code == 62 ? BitConverter.GetBytes(double.Parse(w[i])) : BitConverter.GetBytes(ushort.Parse(w[i])), 0, code == 62 ? 8 : 2);
        }
        if (code == 66)
        {
            byte[] t = Encoding.ASCII.GetBytes(w[3]);
            m.Write(BitConverter.GetBytes((short)t.Length), 0, 2);
            m.Write(t, 0, t.Length);
        }
        Socket s = alarmLink;
        lock (this)
        {
            while (s.Available > 0) s.Receive(new byte[s.Available]); // knocks
            s.Send(m.ToArray());
            if (code == 21) { Thread.Sleep(300); return new byte[0]; } // the server reads one message a read
            s.ReceiveTimeout = 5000;
            DateTime end = DateTime.Now.AddSeconds(5);
            byte[] head = Read(s, 2);
            short h = BitConverter.ToInt16(head, 0);
            while (h == 6)   // a knock, unless it starts a 72 reply of one value (06 00 01 00 v)
            {
                if (DateTime.Now > end) throw new IOException("no reply");
                byte[] next = Read(s, 2);
                short k = BitConverter.ToInt16(next, 0);
                if (code == 72 && k == 1) return Join(head, next, Read(s, 2));
                head = next; h = k;
            }
            if (h == 0) return head;
            if (code == 72) { byte[] n = Read(s, 2); return Join(head, n, Read(s, h - 4)); }
            if (h == 10) return Join(head, Read(s, 8));
            if (h == 61 || h == 65)
            {
                byte[] n = Read(s, 2);
                int c = BitConverter.ToInt16(n, 0);
                return Join(head, n, Read(s, h == 61 ? 8 * c : c + 1));
            }
            return head;
        }
    }

    static byte[] Join(params byte[][] parts)
    {
        MemoryStream m = new MemoryStream();
        foreach (byte[] p in parts) m.Write(p, 0, p.Length);
        return m.ToArray();
    }

    public void Stop()
    {
        stopped = true;
        data.Stop();
        alarm.Stop();
        lock (links) foreach (Socket s in links) try { s.Close(); } catch (Exception) { }
        alarmLink = null;
    }

    public static void Main(string[] args)
    {
        if (args.Length < 2) { Console.WriteLine("usage: mono Controller.exe ip port [company] [order ...]"); return; }
        Controller c = new Controller(args[0], int.Parse(args[1]), args.Length > 2 ? args[2] : "Stand-in");
        Console.WriteLine("listening on " + args[0] + ":" + args[1] + " (data) and :" + (int.Parse(args[1]) + 1) + " (alarm)");
        for (int i = 3; i < args.Length; i++) Run(c, args[i]);
        string l;
        if (args.Length <= 3) while ((l = Console.ReadLine()) != null) if (l.Trim().Length > 0) Run(c, l);
        Thread.Sleep(Timeout.Infinite);
    }

    static void Run(Controller c, string order)
    {
        while (!c.AlarmLinked) Thread.Sleep(200);
        try { Console.WriteLine(order + " -> " + BitConverter.ToString(c.Order(order)).Replace("-", " ")); }
        catch (Exception e) { Console.WriteLine(order + " -> " + e.Message); }
    }
}
