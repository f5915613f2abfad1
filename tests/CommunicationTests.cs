using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using X_SerialPort_NET.Communication;
using Xunit;

namespace X_SerialPort_NET.Tests
{
    /// <summary>The rules and error paths of the four link classes, on 127.0.0.1 and the serial stand-in.</summary>
    public class CommunicationTests
    {
        static ConcurrentQueue<string> Listen(Action<Action<byte[]>> subscribe)
        {
            var texts = new ConcurrentQueue<string>();
            subscribe(bytes => texts.Enqueue(Encoding.UTF8.GetString(bytes)));
            return texts;
        }

        static bool Has(ConcurrentQueue<string> texts, string part) => FormHost.WaitFor(() => texts.Any(t => t.Contains(part)));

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
                Assert.True(FormHost.WaitFor(() => server.clientSockets.Count == 2));
                Assert.True(server.sendMsg(Encoding.UTF8.GetBytes("all")));
                Assert.Equal("all", FormHost.ReadText(one.GetStream(), 3));
                Assert.Equal("all", FormHost.ReadText(two.GetStream(), 3));

                var second = new TCPServerClass { IP = "127.0.0.1", Port = server.Port };
                var errors = Listen(h => second.ReceiveMsgChanged += h);
                Assert.False(second.Connect());
                Assert.Contains(errors, t => t.StartsWith("Connection failure,cause："));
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
            Assert.False(client.Connect());
            Assert.Contains(texts, t => t.StartsWith("Connection failure,cause："));

            var server = new TcpListener(IPAddress.Loopback, port);
            server.Start();
            Assert.True(client.Connect());
            server.AcceptTcpClient().Close();
            server.Stop();
            Assert.True(Has(texts, "disconnect,start reconnecting"));

            server = new TcpListener(IPAddress.Loopback, port);
            server.Start();
            try
            {
                Assert.True(Has(texts, "automatic reconnection succeeded"));
                using (var peer = server.AcceptTcpClient())
                {
                    peer.GetStream().Write(Encoding.UTF8.GetBytes("back"), 0, 4);
                    Assert.True(Has(texts, "back"));
                }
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
            Assert.True(udp.judgeIPAdressPort("127.0.0.1:15000", out string ip, out int port));
            Assert.Equal(("127.0.0.1", 15000), (ip, port));
            Assert.False(udp.judgeIPAdressPort("127.0.0.1", out _, out _));
            Assert.False(udp.judgeIPAdressPort("127.0.0:15000", out _, out _));
            Assert.False(udp.judgeIPAdressPort("localhost:15000", out _, out _));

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
                    Assert.True(Has(texts, "hi") && FormHost.WaitFor(() => udp.list_remoteEndPoint.Count == 2));
                    Assert.Equal("127.0.0.1:" + remote, udp.list_remoteEndPoint[0].ToString());
                    Assert.Equal(other.Client.LocalEndPoint.ToString(), udp.list_remoteEndPoint[1].ToString());
                    Assert.True(udp.sendMsg(new byte[] { 1 }, out string sentTo));
                    Assert.Equal("127.0.0.1:" + remote, sentTo);
                }
                finally
                {
                    Assert.True(udp.Close());
                }
            }
        }

        [Fact]
        public void SerialPort_AppliesItsSettingsAndFailsOnAMissingPort()
        {
            string port = Environment.GetEnvironmentVariable("SERIAL_PORT");
            Assert.False(string.IsNullOrEmpty(port), "run the tests under stubs/serial-device.sh");
            Assert.False(new SerialPortClass { COM = port + "-gone" }.Open());

            var serial = new SerialPortClass { COM = port, BaudRate = 115200, Parity = "odd", DataBits = 7, StopBits = "2" };
            Assert.True(serial.Open());
            Assert.False(serial.Open());
            using (var device = new FileStream(Environment.GetEnvironmentVariable("SERIAL_DEVICE"), FileMode.Open, FileAccess.ReadWrite))
            {
                serial.SendcmdToSerialPort("AT\r");
                Assert.Equal("AT\r", FormHost.ReadText(device, 3));
            }
            Assert.True(serial.Close());
            Assert.True(serial.Close());
        }
    }
}
