using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using X_SerialPort_NET.UI;
using Xunit;

namespace X_SerialPort_NET.Tests
{
    /// <summary>One test for each job in shared/JOBS.md, through MainForm as the program runs it.</summary>
    public class JobTests
    {
        static byte[] Read(Stream stream, int count)
        {
            var buf = new byte[count];
            int got = 0;
            var reading = Task.Run(() => { while (got < count) { int n = stream.Read(buf, got, count - got); if (n == 0) break; got += n; } });
            Assert.True(reading.Wait(FormHost.Timeout), "nothing came in time");
            Assert.Equal(count, got);
            return buf;
        }

        static string ReadText(Stream stream, int count) => Encoding.UTF8.GetString(Read(stream, count));

        /// <summary>Listens as TCP Server on 127.0.0.1 and returns a client connected to it.</summary>
        static TcpClient ServeOne(FormHost host)
        {
            int port = FormHost.FreePort();
            host.Connect(1, "127.0.0.1", port.ToString());
            var client = new TcpClient("127.0.0.1", port);
            client.GetStream().ReadTimeout = FormHost.Timeout;
            return client;
        }

        [Fact]
        public void Start_OpensTheChineseMainFormByDefault()
        {
            var main = typeof(MainForm).Assembly.GetType("X_SerialPort_NET.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var thread = new Thread(() => main.Invoke(null, new object[] { new string[0] })) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            MainForm form = FormHost.OpenForm<MainForm>();
            Assert.True(FormHost.WaitFor(() => (string)form.Invoke(new Func<string>(() => ((Control)FormHost.Field(form, "btn_connect")).Text)) == "连接"));
            Assert.Equal("网络调试助手", form.Invoke(new Func<string>(() => ((Control)FormHost.Field(form, "label4")).Text)));
            form.Invoke(new Action(() =>
            {
                form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "MainForm_FormClosing");
                form.Close();
            }));
            Assert.True(thread.Join(FormHost.Timeout), "Main did not return after the form closed");
        }

        [Fact]
        public void SerialPort_ListsOpensSendsAndCloses()
        {
            string port = Environment.GetEnvironmentVariable("SERIAL_PORT");
            Assert.False(string.IsNullOrEmpty(port), "run the tests under stubs/serial-device.sh");
            using (var host = new FormHost("English"))
            using (var device = new FileStream(Environment.GetEnvironmentVariable("SERIAL_DEVICE"), FileMode.Open, FileAccess.ReadWrite))
            {
                Assert.Contains(port, host.Ui(() => host.Get<ComboBox>("cbx_COM").Items.Cast<string>()));
                Assert.Equal("9600", host.Text("cbx_baud"));
                Assert.Equal("None", host.Text("cbx_parity"));
                host.SetText("cbx_COM", port);
                host.Click("btn_connect");
                Assert.Contains(host.Text("btn_connect"), new[] { "disconnect", "断开连接" });
                Assert.True(host.Ui(() => host.Get<Control>("gb_send_content").Enabled));

                host.Check("cb_seng_lineFeed");
                host.Send("hello");
                Assert.Equal("hello\r\n", ReadText(device, 7));

                host.Click("btn_connect");
                Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
                Assert.Null(host.Get<object>("serialPort"));
            }
        }

        [Fact]
        public void TcpServer_ReceivesAndSendsUntilDisconnected()
        {
            using (var host = new FormHost("English"))
            {
                Assert.Contains("127.0.0.1", host.Ui(() => host.Get<ComboBox>("cbx_agreement_mode").SelectedIndex = 1) == 1
                    ? host.Ui(() => host.Get<ComboBox>("cbx_ip").Items.Cast<string>()) : null);
                Assert.Equal("15000", host.Text("txt_port"));
                using (var client = ServeOne(host))
                {
                    client.GetStream().Write(Encoding.UTF8.GetBytes("ping"), 0, 4);
                    Assert.True(FormHost.WaitFor(() => host.Log.Contains("ping")));
                    host.Send("pong");
                    Assert.Equal("pong", ReadText(client.GetStream(), 4));

                    host.Click("btn_connect");
                    Assert.Contains(host.Text("btn_connect"), new[] { "connect", "连接" });
                    Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
                }
            }
        }
    }
}
