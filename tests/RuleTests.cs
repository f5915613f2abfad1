/*
 * Calls ToolClass and FileManage directly to check the hex, address and log-file rules the form
 * jobs rely on. It also sends a hit-test message to MainForm's private WndProc and checks which
 * edge or corner code comes back for points near the border.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using X_SerialPort_NET.Common;
using Xunit;

namespace X_SerialPort_NET.Tests
{
    /// <summary>The hex, address and log-file rules the jobs rest on, and the form's edge hit-testing.</summary>
    public class RuleTests
    {
        [Fact]
        public void Hex_ChecksConvertsAndRejects()
        {
            // judgeHEX accepts mixed case, spaces and a lone final digit. It rejects empty text
            // and any non-hex letter.
            Assert.True(ToolClass.judgeHEX("0a FF 1"));
            Assert.False(ToolClass.judgeHEX(""));
            Assert.False(ToolClass.judgeHEX("0G"));

            // Spaces are ignored before pairing digits, so "0a F F" reads as 0aFF. "0A 1" leaves
            // an odd digit count and throws.
            Assert.Equal(new byte[] { 0x0A, 0xFF }, ToolClass.HexStringToByteArray("0a F F"));
            Assert.Throws<ArgumentException>(() => ToolClass.HexStringToByteArray("0A 1"));

            Assert.Equal("AB", ToolClass.HEXTransToASCII("41  42"));
            // HEXTransToASCII also ignores spaces. For "414", the trailing lone digit is converted
            // on its own, giving 'A' followed by character 0x04.
            Assert.Equal("A\u0004", ToolClass.HEXTransToASCII("414"));
            Assert.Throws<FormatException>(() => ToolClass.HEXTransToASCII("4Z"));

            // ASCIITransToHEX encodes text as UTF-8, so é becomes C3 A9.
            Assert.Equal("C3 A9 41", ToolClass.ASCIITransToHEX("éA"));
            Assert.Equal("", ToolClass.ASCIITransToHEX(""));
        }

        [Fact]
        public void IPAddress_NeedsFourNumberGroups()
        {
            Assert.True(ToolClass.IsIPAdress("127.0.0.1"));
            Assert.False(ToolClass.IsIPAdress("127.0.0"));
            Assert.False(ToolClass.IsIPAdress("127.0.0.1:15000"));
            // getIPAddress must list at least one valid address outside 127.x.
            Assert.Contains(ToolClass.getIPAddress(), ip => !ip.StartsWith("127.") && ToolClass.IsIPAdress(ip));
        }

        [Fact]
        public void SaveLog_AppendsToTheDaysFileAndNeverThrows()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            FileManage.SaveLog(dir, "first");
            FileManage.SaveLog(dir, "second");
            string[] lines = File.ReadAllLines(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd"), "log.txt"));
            // Each SaveLog call writes a timestamp line and then the text, so two calls give four
            // lines in the day's file.
            Assert.Equal(4, lines.Length);
            Assert.True(DateTime.TryParse(lines[0], out _));
            Assert.Equal(new[] { "first", "second" }, new[] { lines[1], lines[3] });
            Directory.Delete(dir, true);

            string file = Path.GetTempFileName();
            // The path is an existing file, so no log directory can be made under it. SaveLog must
            // still return without throwing.
            FileManage.SaveLog(file, "under a file");
            File.Delete(file);
        }

        [Fact]
        public void WndProc_TellsEdgesAndCornersForResizing()
        {
            using (var host = new FormHost("English"))
            {
                int HitTest(int x, int y) => host.Ui(() =>
                {
                    var screen = host.Form.PointToScreen(new System.Drawing.Point(x, y));
                    // A WM_NCHITTEST message (0x0084) carries the screen point with Y in the high
                    // 16 bits and X in the low 16 bits.
                    var m = Message.Create(host.Form.Handle, 0x0084, IntPtr.Zero, (IntPtr)((screen.Y << 16) | screen.X));
                    var args = new object[] { m };
                    typeof(MainForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.Form, args);
                    return (int)((Message)args[0]).Result;
                });
                int w = host.Ui(() => host.Form.ClientSize.Width), h = host.Ui(() => host.Form.ClientSize.Height);
                // Points 2 pixels inside the border give the Win32 codes HTLEFT (10), HTRIGHT
                // (11), HTTOP (12), HTTOPLEFT (13) and HTBOTTOMRIGHT (17). The centre gives none
                // of the edge codes.
                Assert.Equal(10, HitTest(2, h / 2));
                Assert.Equal(11, HitTest(w - 2, h / 2));
                Assert.Equal(12, HitTest(w / 2, 2));
                Assert.Equal(13, HitTest(2, 2));
                Assert.Equal(17, HitTest(w - 2, h - 2));
                Assert.DoesNotContain(HitTest(w / 2, h / 2), new[] { 10, 11, 12, 13, 14, 15, 16, 17 });
            }
        }
    }
}
