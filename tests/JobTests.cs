/*
 * Drives MainForm end to end through FormHost, with one test per user-visible job. The tests look
 * up controls by name, set their text, check boxes, click buttons and call private handlers.
 * Network jobs connect the form to loopback peers created here and check the bytes on both sides.
 * Serial jobs read what the form wrote from the device file named by SERIAL_DEVICE. Received data
 * reaches the log and the counters asynchronously, so most checks poll with FormHost.WaitFor.
 * Button texts are often accepted in either language, because the form's code sets them on connect
 * and disconnect.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using X_SerialPort_NET.UI;
using Xunit;

namespace X_SerialPort_NET.Tests
{
    /// <summary>One test for each job in shared/JOBS.md, through MainForm as the program runs it.</summary>
    public class JobTests
    {
        /// <summary>Listens as TCP Server on 127.0.0.1 and returns a client connected to it.</summary>
        static TcpClient ServeOne(FormHost host)
        {
            // The port is free when picked, so the form's listener can bind it and the client
            // below can connect immediately.
            int port = FormHost.FreePort();
            host.Connect(1, "127.0.0.1", port.ToString());
            var client = new TcpClient("127.0.0.1", port);
            // With a read timeout, a reply that never comes fails the test instead of hanging it.
            client.GetStream().ReadTimeout = FormHost.Timeout;
            return client;
        }

        [Fact]
        public void Start_OpensTheChineseMainFormByDefault()
        {
            // Program.Main is private and static, so it is found by reflection and invoked with an
            // empty argument array. With no language given, the Chinese texts checked below prove
            // that Chinese is the default.
            var main = typeof(MainForm).Assembly.GetType("X_SerialPort_NET.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            using (var host = new FormHost(() => main.Invoke(null, new object[] { new string[0] })))
            {
                Assert.Equal("连接", host.Text("btn_connect"));
                Assert.Equal("网络调试助手", host.Text("label4"));
            }
        }

        [Fact]
        public void SerialPort_ListsOpensSendsAndCloses()
        {
            string port = Environment.GetEnvironmentVariable("SERIAL_PORT");
            // The serial job needs a named port and its device end. Without them the test fails
            // with this message instead of skipping.
            Assert.False(string.IsNullOrEmpty(port), "run the tests under stubs/serial-device.sh");
            using (var host = new FormHost("English"))
            using (var device = new FileStream(Environment.GetEnvironmentVariable("SERIAL_DEVICE"), FileMode.Open, FileAccess.ReadWrite))
            {
                // The COM list must offer the port, and the baud rate and parity start at 9600 and
                // None.
                Assert.Contains(port, host.Ui(() => host.Get<ComboBox>("cbx_COM").Items.Cast<string>().ToList()));
                Assert.Equal("9600", host.Text("cbx_baud"));
                Assert.Equal("None", host.Text("cbx_parity"));
                host.SetText("cbx_COM", port);
                host.Click("btn_connect");
                // After connecting, the button shows the disconnect text in either language, and
                // the send group becomes enabled.
                Assert.Contains(host.Text("btn_connect"), new[] { "disconnect", "断开连接" });
                Assert.True(host.Ui(() => host.Get<Control>("gb_send_content").Enabled));

                // With line feed checked, CR LF is appended, so "hello" goes out as 7 bytes.
                host.Check("cb_seng_lineFeed");
                host.Send("hello");
                Assert.Equal("hello\r\n", FormHost.ReadText(device, 7));
                // In hex mode, "C3 FF 41" is sent as three raw bytes, and the still-checked line
                // feed adds 0D 0A, for 5 bytes in all.
                host.Check("rb_send_hexShow");
                host.Send("C3 FF 41");
                Assert.Equal(new byte[] { 0xC3, 0xFF, 0x41, 0x0D, 0x0A }, FormHost.Read(device, 5));

                host.Click("btn_connect");
                Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
                // After disconnecting, the form's serialPort field is null, so a new port object
                // is made on the next connect.
                Assert.Null(host.Get<object>("serialPort"));
            }
        }

        [Fact]
        public void TcpServer_ReceivesAndSendsUntilDisconnected()
        {
            using (var host = new FormHost("English"))
            {
                // Index 1 of the agreement mode list is the TCP server mode used by ServeOne.
                host.Ui(() => host.Get<ComboBox>("cbx_agreement_mode").SelectedIndex = 1);
                Assert.Contains("127.0.0.1", host.Ui(() => host.Get<ComboBox>("cbx_ip").Items.Cast<string>().ToList()));
                // The default port is 15000, and the IP list includes the loopback address.
                Assert.Equal("15000", host.Text("txt_port"));
                using (var client = ServeOne(host))
                {
                    client.GetStream().Write(Encoding.UTF8.GetBytes("ping"), 0, 4);
                    Assert.True(FormHost.WaitFor(() => host.Log.Contains("ping")));
                    // A fast client is shown as fast as it sends, not one chunk per pass.
                    client.GetStream().Write(new byte[200000], 0, 200000);
                    // RX counts bytes: 4 from "ping" plus 200000 zeros gives 200004. The wait is
                    // allowed 3000 ms, and the label's text is shown if the check fails.
                    Assert.True(FormHost.WaitFor(() => host.Text("label_receive") == "RX:200004", 3000), host.Text("label_receive"));
                    host.Send("pong");
                    // The form's send goes to the connected client as plain bytes.
                    Assert.Equal("pong", FormHost.ReadText(client.GetStream(), 4));

                    host.Click("btn_connect");
                    Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
                    // A read that returns 0 means the form closed the connection when it
                    // disconnected.
                    Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
                }
            }
        }

        [Fact]
        public void TcpClient_ConnectsReceivesAndSends()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Port 0 lets the system choose a port, which is then read back for the form to use.
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            try
            {
                using (var host = new FormHost("English"))
                {
                    // Mode 2 makes the form a TCP client of this listener.
                    host.Connect(2, "127.0.0.1", port.ToString());
                    // AcceptTcpClient returns once the form has connected.
                    using (var peer = server.AcceptTcpClient())
                    {
                        var stream = peer.GetStream();
                        stream.ReadTimeout = FormHost.Timeout;
                        stream.Write(Encoding.UTF8.GetBytes("abc"), 0, 3);
                        Assert.True(FormHost.WaitFor(() => host.Log.Contains("abc")));
                        host.Send("xyz");
                        Assert.Equal("xyz", FormHost.ReadText(stream, 3));

                        host.Click("btn_connect");
                        Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
                        // A read of 0 means the form closed its end on disconnect.
                        Assert.Equal(0, stream.Read(new byte[1], 0, 1));
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Udp_SendsToRemoteAndShowsDatagrams()
        {
            // local is the port the form binds. remote is the port the peer socket is already
            // bound to.
            int local = FormHost.FreePort(SocketType.Dgram);
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (var host = new FormHost("English"))
            {
                int remote = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
                // In mode 3, both the host and the remote are given as "ip:port" strings.
                host.Connect(3, "127.0.0.1:" + local, "127.0.0.1:" + remote);
                peer.Client.ReceiveTimeout = FormHost.Timeout;

                host.Send("u1");
                IPEndPoint from = null;
                // With ReceiveTimeout set, Receive throws instead of hanging if nothing arrives.
                Assert.Equal("u1", Encoding.UTF8.GetString(peer.Receive(ref from)));
                peer.Send(Encoding.UTF8.GetBytes("u2"), 2, new IPEndPoint(IPAddress.Loopback, local));
                Assert.True(FormHost.WaitFor(() => host.Log.Contains("u2")));

                host.Click("btn_connect");
                Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
            }
        }

        [Fact]
        public void ReceiveSettings_HexNoDisplayWrapAndSave()
        {
            // A fresh directory that does not exist yet, so the form's log saving must create it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var host = new FormHost("English"))
            {
                host.Check("rb_recv_hexShow");
                host.Check("cb_recv_lineFeed");
                host.Check("cb_recv_saveLog");
                host.SetText("txt_recv_path", dir);
                // ReceiveDataCallback is called directly, so the display and save settings are
                // tested without any link.
                host.Form.ReceiveDataCallback(new byte[] { 0x41, 0x0A, 0xFF });
                // In hex display, each byte becomes two uppercase digits separated by spaces:
                // 0x41, 0x0A, 0xFF shows as "41 0A FF".
                Assert.True(FormHost.WaitFor(() => host.Log.Contains("41 0A FF")));

                host.Check("rb_recv_charShow");
                host.Check("cb_recv_noshow");
                host.Form.ReceiveDataCallback(Encoding.UTF8.GetBytes("hidden"));
                // label_number shows received/sent message counts. Two receive calls and no sends
                // give 2/0, even though the second message is not shown.
                Assert.True(FormHost.WaitFor(() => host.Text("label_number") == "2/0"));
                Assert.DoesNotContain("hidden", host.Log);

                // Both messages, shown or hidden, are saved to dir/yyyyMMdd/log.txt, each followed
                // by CR LF.
                string log = File.ReadAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd"), "log.txt"));
                Assert.Contains("41 0A FF\r\n", log);
                Assert.Contains("hidden\r\n", log);
            }
            // The directory is deleted only after the form is disposed.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SendSettings_ConvertWrapLoopAndEnter()
        {
            using (var host = new FormHost("English"))
            using (var client = ServeOne(host))
            {
                var stream = client.GetStream();
                host.SetText("txt_send", "AB");
                host.Check("rb_send_hexShow");
                // Switching the send box to hex converts the typed text, so "AB" becomes "41 42".
                Assert.Equal("41 42", host.Text("txt_send"));
                host.Check("cb_seng_lineFeed");
                host.Click("btn_send");
                // The hex text is sent as bytes with CR LF appended, and the log echoes all four
                // bytes in hex.
                Assert.Equal(new byte[] { 0x41, 0x42, 0x0D, 0x0A }, FormHost.Read(stream, 4));
                Assert.True(FormHost.WaitFor(() => host.Log.Contains("41 42 0D 0A")));

                host.Check("rb_send_charShow");
                // Switching back to ASCII converts "41 42" back to "AB".
                Assert.Equal("AB", host.Text("txt_send"));
                host.Check("cb_seng_lineFeed", false);
                host.Check("cb_send_noshow");
                host.Ui(() => host.Get<Control>("txt_send").Focus());
                // MainForm_KeyDown sends on Return while the send box has focus.
                host.Handler("MainForm_KeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("AB", FormHost.ReadText(stream, 2));

                host.Check("cbx_send_loop");
                // With loop checked, the form repeats the send every 50 ms. The first six bytes
                // read are three copies of "AB".
                host.SetText("txt_send_time", "50");
                host.Click("btn_send");
                Assert.Contains(host.Text("btn_send"), new[] { "Stop sending", "停止发送" });
                Assert.Equal("ABABAB", FormHost.ReadText(stream, 6));
                host.Click("btn_send");
                Assert.Contains(host.Text("btn_send"), new[] { "send", "发送" });
                // The earlier hex echo is removed first. Then no "AB" may appear, because send
                // no-show is on.
                Assert.DoesNotContain("AB", host.Log.Replace("41 42", ""));

                // Disconnecting stops a running loop, so send is ready again on the next connect.
                host.Click("btn_send");
                // Disconnecting while the loop runs must stop it.
                host.Click("btn_connect");
                // In English the button shows exactly "send", and the send box is enabled again.
                Assert.Equal("send", host.Text("btn_send"));
                Assert.True(host.Ui(() => host.Get<Control>("txt_send").Enabled));
            }
        }

        [Fact]
        public void SendSettings_TextThatIsNotHexStaysWhenSwitchedToAscii()
        {
            using (var host = new FormHost("English"))
            {
                host.Check("rb_send_hexShow");
                // "ZZ" is not valid hex.
                host.SetText("txt_send", "ZZ");
                host.Check("rb_send_charShow");
                // Switching to ASCII leaves the invalid hex text unchanged instead of failing.
                Assert.Equal("ZZ", host.Text("txt_send"));
            }
        }

        [Fact]
        public void Counters_CountMessagesAndBytesAndReset()
        {
            using (var host = new FormHost("English"))
            using (var client = ServeOne(host))
            {
                client.GetStream().Write(Encoding.UTF8.GetBytes("12345"), 0, 5);
                host.Send("abc");
                // One received and one sent message give 1/1. The byte counters show 5 received
                // and 3 sent.
                Assert.True(FormHost.WaitFor(() => host.Text("label_number") == "1/1"));
                Assert.Equal("RX:5", host.Text("label_receive"));
                Assert.Equal("TX:3", host.Text("label_send"));

                // Reset returns all three counters to zero.
                host.Click("btn_restoration");
                Assert.Equal("0/0", host.Text("label_number"));
                Assert.Equal("RX:0", host.Text("label_receive"));
                Assert.Equal("TX:0", host.Text("label_send"));
            }
        }

        [Fact]
        public void Clear_EmptiesTheLogAndTheSendBox()
        {
            using (var host = new FormHost("English"))
            {
                host.Form.ReceiveDataCallback(Encoding.UTF8.GetBytes("data"));
                Assert.True(FormHost.WaitFor(() => host.Log.Contains("data")));
                host.Click("btn_clear_log");
                // Clearing empties the log completely.
                Assert.Equal("", host.Log);

                host.SetText("txt_send", "typed");
                host.Click("btn_clear_send");
                Assert.Equal("", host.Text("txt_send"));
            }
        }

        [Fact]
        public void Language_SwitchesTheWholeFormAndBack()
        {
            using (var host = new FormHost("English"))
            {
                // The form's texts in one language, and the texts the code sets on connect and disconnect.
                void Shows(string name, string connect, string baud, string label, string disconnect)
                {
                    Assert.Equal(name, host.Text("label4"));
                    Assert.Equal(connect, host.Text("btn_connect"));
                    Assert.Equal(baud, host.Text("label8"));
                    Assert.Equal(label, host.Text("lab_language_change"));
                    // Connecting as a TCP server on a free port also checks the button texts that
                    // the code sets on connect and disconnect in the current language.
                    host.Connect(1, "127.0.0.1", FormHost.FreePort().ToString());
                    Assert.Equal(disconnect, host.Text("btn_connect"));
                    host.Click("btn_connect");
                    Assert.Equal(connect, host.Text("btn_connect"));
                }

                Shows("NetworkDebuggingAssistant", "connect", "baud", "English", "disconnect");
                // lab_language_change_Click toggles between the two languages, and a second call
                // switches back.
                host.Handler("lab_language_change_Click");
                Shows("网络调试助手", "连接", "波特率", "中文", "断开连接");

                host.Handler("lab_language_change_Click");
                Assert.Equal("connect", host.Text("btn_connect"));
                Assert.Equal("English", host.Text("lab_language_change"));
            }
        }

        [Fact]
        public void About_ShowsNameVersionAndChangeRecord()
        {
            using (var host = new FormHost("English"))
            {
                var returned = new ManualResetEventSlim();
                // The click does not return until the version dialog closes. It is therefore
                // posted to the form's thread, and returned marks the moment the click handler
                // comes back.
                host.Form.BeginInvoke(new Action(() => { host.Get<Button>("btn_version").PerformClick(); returned.Set(); }));
                VersionForm dialog = FormHost.OpenForm<VersionForm>();
                Assert.True(FormHost.WaitFor(() => host.Ui(() => dialog.Visible)));
                // All the dialog's control texts are joined with "|", so one string can be
                // searched for the name, version and change record.
                string texts = host.Ui(() => string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                Assert.Contains("NetworkDebuggingAssistant", texts);
                Assert.Contains("V2.0.0", texts);
                Assert.Contains("0002.Limit the number of programs open", texts);
                host.Ui(() => dialog.Close());
                // Closing the dialog must let the posted click return within the timeout.
                Assert.True(returned.Wait(FormHost.Timeout), "the version dialog did not close");
            }
        }

        [Fact]
        public void Window_MaximizesAndRestores()
        {
            using (var host = new FormHost("English"))
            {
                host.Click("btn_Max");
                // Maximizing fills the primary screen's working area.
                Assert.Equal(host.Ui(() => Screen.PrimaryScreen.WorkingArea), host.Ui(() => host.Form.Bounds));
                // A left double-click on the form restores it to the size saved in the private
                // originalBounds field.
                host.Handler("MainForm_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
                Assert.Equal(host.Get<Rectangle>("originalBounds").Size, host.Ui(() => host.Form.Bounds.Size));
            }
        }
    }
}
