/*
 * Tests the I/O server with Controller objects at loopback addresses and with raw TCP clients.
 * SetUp saves a four-controller list through the administration page once per run and waits for
 * the old server to drop a link; the tests then poll iostatus.aspx or speak the binary protocol.
 * Client logs in with user, password, link number and controller id: link 50 carries requests to
 * the named controller and link 51 receives alarms. The static controllers, list and reset count
 * are shared across the collection's tests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// 015_VmIOServices (with 001's data link) and 026's I/O pages: the test plays the outside clients,
// stand-in controllers (stubs/controller) play the plant. Saving the list restarts the application,
// so these run alone. Ports: VM_IO_PORT (listener, 8090), VM_CONTROLLER_PORT (controllers, 8092).
[CollectionDefinition("IO", DisableParallelization = true)] public class IOCollection { }

[Collection("IO")]
public class IOServicesTests
{
    static readonly int L = int.Parse(Environment.GetEnvironmentVariable("VM_IO_PORT") ?? "8090");
    static readonly int P = int.Parse(Environment.GetEnvironmentVariable("VM_CONTROLLER_PORT") ?? "8092");
    static Controller A, B;
    static string list, msg;
    static TcpListener reset;   // plays controller D until D answers: resets each link in its handshake
    static int resets;

    // Starts controllers A (data and alarm) and B (data only), saves the list once through ioservices.
    static void SetUp()
    {
        // A is static, so later calls return at once and the list is saved a single time.
        if (A != null) return;
        A = new Controller("127.0.0.2", P, "Acme");
        B = new Controller("127.0.0.3", P, "Bolt");
        reset = new TcpListener(IPAddress.Parse("127.0.0.4"), P);
        reset.Start();
        // A zero linger time makes Close reset the link; calling Stop on the listener makes
        // AcceptSocket throw, which ends the loop.
        new Thread(() => { try { while (true) { Socket k = reset.AcceptSocket(); k.Receive(new byte[64]); k.LingerState = new LingerOption(true, 0); k.Close(); resets++; } } catch (Exception) { } }) { IsBackground = true }.Start();
        // The first line is the listener port; each later line gives name, address, port, a number
        // shown as-is on the status page, data flag and alarm flag, and C has no flags.
        list = L + "\r\nA;127.0.0.2;" + P + ";1000;1;1\r\nB;127.0.0.3;" + P + ";1000;1;0\r\nC;127.0.0.9;" + P + ";1000\r\nD;127.0.0.4;" + P + ";1000;1;0\r\n";
        Site s = Site.SignedIn();
        s.Get("Administration/ioservices.aspx");
        // This link to the running server is opened before the save so that its closing marks the
        // restart.
        Socket old = Client(51, "");   // closed when the running application ends
        s.Post(new Dictionary<string, string> { { "Information", list } }, "Modify");
        msg = s.Text;
        old.ReceiveTimeout = 30000;
        try { while (old.Receive(new byte[16]) > 0) { } } catch (SocketException) { }
        resets = 0;   // count the links of the application that reads the new list
        Status(s, "A 127.0.0.2 " + P + " 1000 On On");
    }

    static string Status(Site s, string row)
    {
        // Polls up to 100 times at 200 ms, about 20 seconds, then asserts, so a missing row fails
        // with the page text.
        for (int i = 0; i < 100; i++) { s.Get(Site.Root + "Administration/iostatus.aspx"); if (s.Text.Contains(row)) break; Thread.Sleep(200); }
        Assert.Contains(row, s.Text);
        return s.Text;
    }

    static Socket Client(short link, string id, byte[] reply = null)
    {
        var codec = new IXRANEX.lib0();
        byte[] buf = new byte[128];
        // Each codec call writes at the given offset and returns the next one.
        int n = codec.StringToBytes(buf, 0, "user");
        n = codec.StringToBytes(buf, n, "pass");
        n = codec.Int16ToBytes(buf, n, link);
        n = codec.StringToBytes(buf, n, id);
        Socket k = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 5000 };
        k.Connect("127.0.0.1", L);
        k.Send(buf, n, SocketFlags.None);
        // Read loops because one Receive may return fewer bytes than asked.
        Assert.Equal(new byte[] { 0xAA, 5, 0, (byte)'T', (byte)'r', (byte)'i', (byte)'a', (byte)'l', 0 }, Read(k, 9));
        Thread.Sleep(300);
        return k;
    }

    static byte[] Read(Socket k, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0; got < n; got += k.Receive(b, got, n - got, SocketFlags.None)) { }
        return b;
    }

    static string Hex(byte[] b) { return BitConverter.ToString(b).Replace("-", " "); }

    [Fact]
    public void SavingTheListRestartsTheServerWithIt()
    {
        SetUp();
        Assert.Contains("Successfully modified", msg);
        Assert.Equal(list, Site.Scalar("select Information from VM_IOServices where ID=1"));
        Assert.True(A.AlarmLinked);   // the alarm link goes to port+1
        Assert.False(B.AlarmLinked);  // B's alarm flag is 0
    }

    [Fact]
    public void StatusFollowsTheControllers()
    {
        SetUp();
        Site s = Site.SignedIn();
        string t = Status(s, "B 127.0.0.3 " + P + " 1000 On Off");
        Assert.Contains("I/O server port " + L, t);
        Assert.Contains("C 127.0.0.9 " + P + " 1000 Off Off", t);   // 4 fields: no data flag
        B.Stop();
        Status(s, "B 127.0.0.3 " + P + " 1000 Off Off");
        B = new Controller("127.0.0.3", P, "Bolt");
        Status(s, "B 127.0.0.3 " + P + " 1000 On Off");
    }

    [Fact]
    public void ControllerThatResetItsFirstLinkIsLinkedLater()
    {
        SetUp();
        // Waits up to 10 seconds for a reset, then frees the address so that a Controller can bind
        // D's address and be linked on a later try.
        for (int i = 0; i < 100 && resets == 0; i++) Thread.Sleep(100);
        reset.Stop();
        Assert.NotEqual(0, resets);
        new Controller("127.0.0.4", P, "Dyne");
        Status(Site.SignedIn(), "D 127.0.0.4 " + P + " 1000 On Off");
    }

    [Fact]
    public void PageTellsTheServerPort()
    {
        Site s = Site.SignedIn();
        s.Get("applications/IOServices/IOServerPort.aspx");
        Assert.Contains("var ServerPort=" + Site.Scalar("select Information from VM_IOServices where ID=1").ToString().Split('\r')[0], s.Body);
    }

    [Fact]
    public void RequestsAreRelayedToTheNamedController()
    {
        SetUp();
        Status(Site.SignedIn(), "B 127.0.0.3 " + P + " 1000 On");
        foreach (string id in new[] { "A", "B" })
        {
            Socket k = Client(50, id);
            k.Send(new byte[] { 1, 2, (byte)id[0] });
            // 05 00 is five in little-endian order, the length of the whole reply counting these
            // two bytes, followed by the three bytes sent.
            Assert.Equal("05 00 01 02 " + Hex(new[] { (byte)id[0] }), Hex(Read(k, 5)));
            k.Close();
        }
        Socket z = Client(50, "Z");   // no such controller: the server closes the link
        z.ReceiveTimeout = 1500;
        // Receive returning 0 means the server closed the link.
        Assert.Equal(0, z.Receive(new byte[10]));
        z.Close();
    }

    [Fact]
    public void AlarmsReachEverySubscriber()
    {
        SetUp();
        // Both subscribers get the alarm, whatever id they gave.
        Socket k1 = Client(51, "any"), k2 = Client(51, "");
        A.Order("alarm 12.5");
        foreach (Socket k in new[] { k1, k2 })
        {
            // The same 14 bytes reach each subscriber, ending with the alarm value as an 8-byte
            // double.
            Assert.Equal("15 00 01 00 41 00 " + Hex(BitConverter.GetBytes(12.5)), Hex(Read(k, 14)));
            k.Close();
        }
        Assert.Equal("0A 00 00 00 00 00 00 00 00 00", Hex(A.Order("hello")));
    }

    [Fact]
    public void ControllerDataComeBackByCmdAndParam()
    {
        SetUp();
        // Each put answers with its own number, so 62 comes back as 3E 00; a get that is refused
        // or finds nothing answers 00 00, and the next order still works.
        Assert.Equal("3E 00", Hex(A.Order("put62 temp room1 1.5 -3")));
        Assert.Equal("3D 00 02 00 " + Hex(BitConverter.GetBytes(1.5)) + " " + Hex(BitConverter.GetBytes(-3.0)), Hex(A.Order("get61 temp room1")));
        Assert.Equal("00 00", Hex(A.Order("get65 temp room1")));   // numbers asked for as text: refused, the server goes on
        Assert.Equal("3F 00", Hex(A.Order("put63 count x 7 65535")));
        // Two 16-bit values in little-endian order: 7 is 07 00 and 65535 is FF FF.
        Assert.Equal("08 00 02 00 07 00 FF FF", Hex(A.Order("get72 count x")));
        Assert.Equal("42 00", Hex(A.Order("put66 note x hi")));
        Assert.Equal("41 00 02 00 68 69 00", Hex(A.Order("get65 note x")));
        Assert.Equal("00 00", Hex(A.Order("get61 temp never")));
    }
}
