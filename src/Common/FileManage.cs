/*
 * Appends a timestamped entry to log.txt in a per-day subfolder (yyyyMMdd) under the given path,
 * creating that folder on first use.
 */
using System;
using System.IO;

namespace X_SerialPort_NET.Common
{
    public class FileManage
    {
        /// <summary>
        /// 保存日志
        /// </summary>
        public static void SaveLog(string path, string msg)
        {
            // Any failure, such as a bad path or a locked file, is swallowed, so logging never
            // throws to the caller.
            try
            {
                DateTime now = System.DateTime.Now;
                string logDir = string.Format("{0}", now.ToString("yyyyMMdd"));
                string dirName = path + "\\" + logDir;
                if (!Directory.Exists(dirName))
                    Directory.CreateDirectory(dirName);
                //Open append to file
                using (StreamWriter sw = new StreamWriter(dirName + "\\\\log.txt", true))
                {
                    // The "G" timestamp goes on its own line, followed by the message.
                    sw.WriteLine(DateTime.Now.ToString("G") + "\r\n" + msg);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
