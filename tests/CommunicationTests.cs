/*
 * Tests the four link classes directly, without the main form: TCP server, TCP client and UDP over
 * the loopback address, and the serial link against the port named by the SERIAL_PORT environment
 * variable. Received bytes reach each test through the class's receive event. Listen turns that
 * event into a queue of UTF-8 strings, and Has searches the queue through FormHost.WaitFor, so an
 * assertion does not fail just because a link's own thread delivers late. Threads reads private
 * Thread fields by reflection, so a test can join them and prove that reconnecting or disposing
 * ends them. Each link is closed in a finally block, so a failed assertion does not leave it
 * listening.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using X_SerialPort_NET.Communication;
using Xunit;

namespace X_SerialPort_NET.Tests
{
    /// <summary>The rules and error paths of the four link classes, on 127.0.0.1 and the serial stand-in.</summary>
    public class CommunicationTests
    {
        /// <summary>
        /// The caller gets a handler to attach to an Action&lt;byte[]&gt; event, and every payload
        /// is decoded as UTF-8 and queued. A ConcurrentQueue is used because the event may be
        /// raised on another thread while the test thread reads the queue.
        /// </summary>
        static ConcurrentQueue<string> Listen(Action<Action<byte[]>> subscribe)
        {
            var texts = new ConcurrentQueue<string>();
            subscribe(bytes => texts.Enqueue(Encoding.UTF8.GetString(bytes)));
            return texts;
        }

        /// <summary>
        /// The result is true once any single queued text contains part. A payload split across two
        /// events would not match, which is why the tests send short strings.
        /// </summary>
        static bool Has(ConcurrentQueue<string> texts, string part) => FormHost.WaitFor(() => texts.Any(t => t.Contains(part)));

        /// <summary>The threads that a link object holds in these fields.</summary>
        static Thread[] Threads(object link, params string[] fields) => fields
            .Select(f => (Thread)link.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(link)).ToArray();

        /// <summary>
        /// Two clients send in turn, and one sendMsg must then reach both, so the server writes to
        /// every socket it holds. A second server on the same port must return false and report the
        /// error through ReceiveMsgChanged instead of throwing.
        /// </summary>
        [Fact]
        public void TcpServer_ServesEveryClientAndReportsAPortInUse()
        {
            var server = new TCPServerClass { IP = "127.0.0.1", Port = FormHost.FreePort() };
            var texts = Listen(h => server.ReceiveMsgChanged += h);
            Assert.True(server.Connect());
            using (TcpClient one = new TcpClient("127.0.0.1", server.Port), two = new TcpClient("127.0.0.1", server.Port))
            try
            {
                one.GetStream().Write(Encoding.UTF8.GetBytes("one"), 0, 3);
                Assert.True(Has(texts, "one"));
                two.GetStream().Write(Encoding.UTF8.GetBytes("two"), 0, 3);
                Assert.True(Has(texts, "two"));
                // Both sockets must be registered before the broadcast, or the broadcast could
                // reach only the first client.
                Assert.True(FormHost.WaitFor(() => server.clientSockets.Count == 2));
                Assert.True(server.sendMsg(Encoding.UTF8.GetBytes("all")));
                Assert.Equal("all", FormHost.ReadText(one.GetStream(), 3));
                Assert.Equal("all", FormHost.ReadText(two.GetStream(), 3));

                var second = new TCPServerClass { IP = "127.0.0.1", Port = server.Port };
                var errors = Listen(h => second.ReceiveMsgChanged += h);
                // The port is still held by the first server, so this listen fails.
                Assert.False(second.Connect());
                Assert.Contains(errors, t => t.StartsWith("Connection failure,cause："));
            }
            finally
            {
                // Close must return true even while clients are still connected.
                Assert.True(server.Close());
            }
        }

        /// <summary>
        /// Ten clients with a zero linger time reset their connections on close. The server must
        /// survive this and still accept, track and report a normal client afterwards.
        /// </summary>
        [Fact]
        public void TcpServer_KeepsAcceptingAndTellsWhichClientLeft()
        {
            var server = new TCPServerClass { IP = "127.0.0.1", Port = FormHost.FreePort() };
            var texts = Listen(h => server.ReceiveMsgChanged += h);
            var gone = new ConcurrentQueue<string>();
            server.ClientDisConnected += gone.Enqueue;
            Assert.True(server.Connect());
            try
            {
                // Clients that reset as soon as they connect do not stop the server accepting.
                for (int i = 0; i < 10; i++)
                {
                    // LingerOption(true, 0) makes Close send a reset instead of an orderly
                    // shutdown.
                    var reset = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { LingerState = new LingerOption(true, 0) };
                    reset.Connect("127.0.0.1", server.Port);
                    reset.Close();
                }
                using (var leaves = new TcpClient("127.0.0.1", server.Port))
                {
                    // The client's local "ip:port" is the string the server uses both in
                    // listClientDatas and in ClientDisConnected, so the checks below compare
                    // against it.
                    string address = leaves.Client.LocalEndPoint.ToString();
                    leaves.GetStream().Write(Encoding.UTF8.GetBytes("in"), 0, 2);
                    Assert.True(Has(texts, "in"));
                    // listClientDatas is static, so it can hold entries from other servers. The
                    // test therefore looks only for this client's address.
                    Assert.Contains(TCPServerClass.listClientDatas.ToList(), c => c.ip + ":" + c.port == address);
                    leaves.Close();
                    Assert.True(FormHost.WaitFor(() => gone.Contains(address)));
                    Assert.DoesNotContain(TCPServerClass.listClientDatas.ToList(), c => c.ip + ":" + c.port == address);
                }

                // Listening again drops the clients, and each one that left is still named.
                using (var stays = new TcpClient("127.0.0.1", server.Port))
                {
                    string address = stays.Client.LocalEndPoint.ToString();
                    Assert.True(FormHost.WaitFor(() => TCPServerClass.listClientDatas.ToList().Any(c => c.ip + ":" + c.port == address)));
                    // Connect is called again with a new port while the server is still listening.
                    // The server must restart on the new port, drop its current clients, and name
                    // each dropped client through ClientDisConnected.
                    server.Port = FormHost.FreePort();
                    Assert.True(server.Connect());
                    Assert.True(FormHost.WaitFor(() => gone.Contains(address)));
                }
            }
            finally
            {
                Assert.True(server.Close());
            }
        }

        [Fact]
        public void TcpClient_ReportsARefusalAndReconnectsWhenTheServerIsBack()
        {
            int port = FormHost.FreePort();
            var client = new TCPClientClass { IP = "127.0.0.1", Port = port };
            var texts = Listen(h => client.ReceiveMsgChanged += h);
            // Sending before any connection returns false instead of throwing.
            Assert.False(client.sendMsg(new byte[] { 1 }));
            // Nothing listens on the free port yet, so the connection is refused and reported with
            // the failure prefix.
            Assert.False(client.Connect());
            Assert.Contains(texts, t => t.StartsWith("Connection failure,cause："));

            var server = new TcpListener(IPAddress.Loopback, port);
            server.Start();
            Assert.True(client.Connect());
            // The listener stops before the link drops, so the reconnect below reaches the new one.
            var first = server.AcceptTcpClient();
            server.Stop();
            first.Close();
            // Closing the accepted socket is the drop the client detects. The client then reports
            // it and starts retrying on its own.
            Assert.True(Has(texts, "disconnect,start reconnecting"));

            server = new TcpListener(IPAddress.Loopback, port);
            server.Start();
            try
            {
                // The retry reaches the new listener without the test calling Connect.
                Assert.True(Has(texts, "automatic reconnection succeeded"));
                using (var peer = server.AcceptTcpClient())
                {
                    peer.GetStream().Write(Encoding.UTF8.GetBytes("back"), 0, 4);
                    Assert.True(Has(texts, "back"));
                }
                // Connecting again hands over to new threads; the old ones end.
                Thread[] old = Threads(client, "thread_showMsg", "DroppedLineDetectionThread");
                Assert.True(client.Connect());
                // Join with a timeout returns false if a thread is still running, so every old
                // thread has to end.
                Assert.All(old, t => Assert.True(t.Join(FormHost.Timeout)));
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void Udp_ChecksAddressesAndPutsOtherSendersSecond()
        {
            var udp = new UDPClass();
            // judgeIPAdressPort splits "ip:port" into its parts and fills both out values only on
            // success.
            Assert.True(udp.judgeIPAdressPort("127.0.0.1:15000", out string ip, out int port));
            Assert.Equal(("127.0.0.1", 15000), (ip, port));
            // These inputs are rejected in turn: no port, three address groups, a host name
            // instead of an address, a port of 123456, and a port with a letter in it.
            Assert.False(udp.judgeIPAdressPort("127.0.0.1", out _, out _));
            Assert.False(udp.judgeIPAdressPort("127.0.0:15000", out _, out _));
            Assert.False(udp.judgeIPAdressPort("localhost:15000", out _, out _));
            Assert.False(udp.judgeIPAdressPort("127.0.0.1:123456", out _, out _));
            Assert.False(udp.judgeIPAdressPort("127.0.0.1:80x", out _, out _));
            Assert.True(udp.judgeIPAdressPort("127.0.0.1:61600", out _, out port));
            Assert.Equal(61600, port);

            // IP_Host has no port, so Connect fails and reports the error with the same prefix the
            // TCP classes use.
            var noPort = new UDPClass { IP_Host = "127.0.0.1", IP_Remote = "127.0.0.1:1" };
            var errors = Listen(h => noPort.UDPRcvMsgChanged += h);
            Assert.False(noPort.Connect());
            Assert.Contains(errors, t => t.StartsWith("Connection failure,cause："));

            using (var other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int local = FormHost.FreePort(SocketType.Dgram), remote = FormHost.FreePort(SocketType.Dgram);
                udp.IP_Host = "127.0.0.1:" + local;
                udp.IP_Remote = "127.0.0.1:" + remote;
                var texts = Listen(h => udp.UDPRcvMsgChanged += h);
                Assert.True(udp.Connect());
                try
                {
                    other.Send(Encoding.UTF8.GetBytes("hi"), 2, new IPEndPoint(IPAddress.Loopback, local));
                    // list_remoteEndPoint starts with the configured remote and gains each new
                    // sender. After one datagram from other, it holds exactly two entries.
                    Assert.True(Has(texts, "hi") && FormHost.WaitFor(() => udp.list_remoteEndPoint.Count == 2));
                    Assert.Equal("127.0.0.1:" + remote, udp.list_remoteEndPoint[0].ToString());
                    Assert.Equal(other.Client.LocalEndPoint.ToString(), udp.list_remoteEndPoint[1].ToString());
                    // sendMsg goes to the configured remote at index 0, not to the latest sender,
                    // and returns that address through sentTo.
                    Assert.True(udp.sendMsg(new byte[] { 1 }, out string sentTo));
                    Assert.Equal("127.0.0.1:" + remote, sentTo);
                }
                finally
                {
                    Assert.True(udp.Close());
                }
            }

            // Disposing a connected link ends its threads too.
            Assert.True(udp.Connect());
            // The receive and display threads are captured after a fresh Connect. Dispose alone,
            // with no Close, must end them.
            Thread[] threads = Threads(udp, "receiveThread", "thread_showMsg");
            udp.Dispose();
            Assert.All(threads, t => Assert.True(t.Join(FormHost.Timeout)));
        }

        [Fact]
        public void SerialPort_AppliesItsSettingsAndFailsOnAMissingPort()
        {
            // SERIAL_PORT names the port the class opens, and SERIAL_DEVICE names the file at the
            // other end, from which the test reads what was written.
            string port = Environment.GetEnvironmentVariable("SERIAL_PORT");
            Assert.False(string.IsNullOrEmpty(port), "run the tests under stubs/serial-device.sh");
            // A port name that does not exist makes Open return false.
            Assert.False(new SerialPortClass { COM = port + "-gone" }.Open());

            // Parity and stop bits are given as strings ("odd", "2") and must be accepted along
            // with the other settings.
            var serial = new SerialPortClass { COM = port, BaudRate = 115200, Parity = "odd", DataBits = 7, StopBits = "2" };
            Assert.True(serial.Open());
            // A second Open on a port that is already open returns false.
            Assert.False(serial.Open());
            using (var device = new FileStream(Environment.GetEnvironmentVariable("SERIAL_DEVICE"), FileMode.Open, FileAccess.ReadWrite))
            {
                serial.SendcmdToSerialPort("AT\r");
                Assert.Equal("AT\r", FormHost.ReadText(device, 3));
            }
            Assert.True(serial.Close());
            // Closing a link that is already closed still returns true.
            Assert.True(serial.Close());
        }
    }
}
