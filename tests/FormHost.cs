using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace X_SerialPort_NET.Tests
{
    /// <summary>
    /// Runs a MainForm with its own message loop on a UI thread, as Program.Main does, and reaches
    /// its controls and handlers by the names the designer gives them.
    /// </summary>
    sealed class FormHost : IDisposable
    {
        public const int Timeout = 15000;
        // The first window of a run may wait for Mono to load its fonts.
        const int FirstShow = 120000;
        public readonly MainForm Form;
        readonly Thread thread;

        public FormHost(string language) : this(() => Application.Run(new MainForm(language))) { }

        /// <summary>Runs start, which opens a MainForm and its message loop, on a UI thread and waits for the form.</summary>
        public FormHost(ThreadStart start)
        {
            thread = new Thread(start) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form = OpenForm<MainForm>();
            Assert.True(WaitFor(() => Form.IsHandleCreated && Ui(() => Form.Visible), FirstShow), "the main form did not show");
        }

        public T Get<T>(string field) =>
            (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        /// <summary>Runs code on the UI thread, failing instead of hanging when it does not return.</summary>
        public T Ui<T>(Func<T> func)
        {
            IAsyncResult result = Form.BeginInvoke(func);
            Assert.True(result.AsyncWaitHandle.WaitOne(Timeout), "the UI thread did not answer");
            return (T)Form.EndInvoke(result);
        }

        public void Ui(Action action) => Ui(() => { action(); return 0; });

        /// <summary>Calls a handler of the form, such as "btn_connect_Click", on the UI thread.</summary>
        public void Handler(string name, EventArgs args = null) =>
            Ui(() => typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Form, new object[] { null, args ?? EventArgs.Empty }));

        public void Click(string button) => Ui(() => Get<Button>(button).PerformClick());

        public string Text(string control) => Ui(() => Get<Control>(control).Text);

        public void SetText(string control, string text) => Ui(() => Get<Control>(control).Text = text);

        public void Check(string control, bool value = true) => Ui(() =>
        {
            if (Get<Control>(control) is RadioButton radio) radio.Checked = value;
            else Get<CheckBox>(control).Checked = value;
        });

        public string Log => Ui(() => Get<Control>("log").Controls[0].Text);

        /// <summary>Picks a protocol and fills its address boxes, then clicks connect.</summary>
        public void Connect(int mode, string ip, string port)
        {
            Ui(() => Get<ComboBox>("cbx_agreement_mode").SelectedIndex = mode);
            SetText("cbx_ip", ip);
            SetText("txt_port", port);
            Click("btn_connect");
            Assert.Contains(Text("btn_connect"), new[] { "disconnect", "断开连接" });
        }

        public void Send(string text)
        {
            SetText("txt_send", text);
            Click("btn_send");
        }

        public static bool WaitFor(Func<bool> condition, int ms = Timeout)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > until) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Reads exactly count bytes from a socket or the serial device side, or fails in time.</summary>
        public static byte[] Read(Stream stream, int count)
        {
            var buf = new byte[count];
            int got = 0;
            var reading = Task.Run(() => { while (got < count) { int n = stream.Read(buf, got, count - got); if (n == 0) break; got += n; } });
            Assert.True(reading.Wait(Timeout), "nothing came in time");
            Assert.Equal(count, got);
            return buf;
        }

        public static string ReadText(Stream stream, int count) => Encoding.UTF8.GetString(Read(stream, count));

        public static int FreePort(SocketType type = SocketType.Stream)
        {
            using (var s = new Socket(AddressFamily.InterNetwork, type, type == SocketType.Stream ? ProtocolType.Tcp : ProtocolType.Udp))
            {
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        public static T OpenForm<T>() where T : Form
        {
            T found = null;
            Assert.True(WaitFor(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault()) != null, FirstShow), typeof(T).Name + " did not open");
            return found;
        }

        /// <summary>Disconnects an open link, then closes the form without its confirmation prompt, which would wait for a click.</summary>
        public void Dispose()
        {
            Ui(() =>
            {
                if (Get<Control>("btn_connect").Text == "disconnect" || Get<Control>("btn_connect").Text == "断开连接")
                    Get<Button>("btn_connect").PerformClick();
                Form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), Form, "MainForm_FormClosing");
                Form.Close();
            });
            Assert.True(thread.Join(Timeout), "the message loop did not end with the form");
        }
    }
}
