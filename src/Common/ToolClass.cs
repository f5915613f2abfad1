/*
 * Static helpers that convert between spaced hex text, characters and bytes, check whether strings
 * look like hex or IPv4 addresses, and list the local IPv4 addresses and serial port names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;

namespace X_SerialPort_NET.Common
{
    //工具类
    public static class ToolClass
    {
        #region HEX格式转换

        /// <summary>
        /// 将HEX格式转换成ASCII格式
        /// </summary>
        /// <param name="input">Input.</param>
        public static string HEXTransToASCII(string input)
        {
            // Tokens are split on single spaces, and each token is read two digits at a time, so
            // "41 42" and "4142" both give "AB"; empty tokens from repeated spaces add nothing.
            var inputs = input.Split(' ');
            StringBuilder sb = new StringBuilder();
            foreach (string s in inputs)
            {
                for (int i = 0; i < s.Length; i += 2)
                {
                    string t = "";
                    // An odd trailing digit is read alone, so "414" gives 'A' followed by the
                    // character with code 4.
                    if (i + 2 <= s.Length)
                        t = s.Substring(i, 2);
                    else
                        t = s.Substring(i, 1);
                    // A non-hex digit makes Convert.ToInt32 throw a FormatException.
                    int k = Convert.ToInt32(t, 16);
                    sb.Append((char)k);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 将ASCII转化为HEX
        /// </summary>
        /// <returns>The transto hex.</returns>
        /// <param name="input">Input.</param>
        public static string ASCIITransToHEX(string input)
        {
            // Text is encoded as UTF-8, so a non-ASCII character yields several bytes; "é" becomes
            // "C3 A9".
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
            StringBuilder sb = new StringBuilder();

            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
                sb.Append(' ');
            }

            // Trim drops the space after the last byte, and empty input returns an empty string.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// 检查是否为16进制字符串
        /// </summary>
        /// <returns><c>true</c>, if h e x was judged, <c>false</c> otherwise.</returns>
        /// <param name="str">String.</param>
        public static bool judgeHEX(string str)
        {
            // The pattern needs at least one character, so an empty string fails while a string of
            // only spaces passes.
            var pattern = @"^[0-9A-Fa-f ]+$";
            return Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase);//不区分大小写，都可以匹配
        }

        #endregion


        /// <summary>
        /// Converts one-line HEX-like string to byte array
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            // Spaces are removed before pairing, so "0A 1" becomes "0A1", which has odd length and
            // throws.
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 != 0)
            {
                throw new ArgumentException("Invalid HEX string length.");
            }

            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                // Byte i comes from characters 2i and 2i+1, and a non-hex pair throws a
                // FormatException.
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return data;
        }

        /// <summary>
        /// 获取本机ip地址
        /// </summary>
        /// <returns>The IP address.</returns>
        public static List<string> getIPAddress()
        {
            IPAddress[] addressList = Dns.GetHostAddresses(Dns.GetHostName());
            List<string> IPs = new List<string>();
            foreach (var ip in addressList)
            {
                // Only non-loopback IPv4 addresses are kept, so the list can be empty.
                if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))
                {
                    IPs.Add(ip.ToString());
                }
            }
            return IPs;
        }



        /// <summary>
        /// 获取可用串口信息
        /// </summary>
        /// <returns>The serial port.</returns>
        public static List<string> GetSerialPort()
        {
            List<string> portNames = new List<string>();
            // On any exception, the list built so far is returned instead of an error.
            try
            {
                // 获取计算机的可用串行通口
                String[] ports = SerialPort.GetPortNames();
                if (ports.Length != 0)
                {
                    // 向下拉列表框中添加需要的COM口名称
                    foreach (string port in ports)
                    {
                        portNames.Add(port);
                    }
                }

                return portNames;
            }
            catch (Exception)
            {
                return portNames;
            }
        }

        /// <summary>
        /// 判断字符串是否为IP 地址
        /// </summary>
        /// <returns><c>true</c>, if IP adress was ised, <c>false</c> otherwise.</returns>
        /// <param name="str">String.</param>
        public static bool IsIPAdress(string str)
        {
            var pattern = @"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}$";
            return Regex.IsMatch(str, pattern);
        }


    }
}
