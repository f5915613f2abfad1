/*
 * Wraps a System.IO.Ports.SerialPort for a Windows Forms app. Open applies the public settings,
 * subscribes to DataReceived and starts a background thread. Each DataReceived call reads the
 * bytes buffered so far and queues them as one chunk. GetData polls that queue every 10 ms and
 * raises ReceiveMsgChanged with one chunk at a time. The queue is the only state the two threads
 * share, and both lock on the queue itself. Sending writes strings through the port's Latin-1
 * encoding, and two helpers convert text to and from space-separated hex byte pairs.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace X_SerialPort_NET.Communication
{
    public class SerialPortClass
    {
        // 串口对象
        private SerialPort serialPort = new SerialPort();

        // 创建队列
        private Queue<byte[]> listDataRecv = new Queue<byte[]>();

        // 创建线程
        Thread StartGetData;

        // 控制线程开启、停止的flag
        bool isRun = false;

        // 串口号
        public string COM = "COM1";
        // 波特率
        public int BaudRate = 9600;
        // parity检查
        public string Parity = "None";
        // 数据位
        public int DataBits = 8;
        // 终止位
        public string StopBits = "1";
        /// <summary>
        /// Timeouts in milliseconds, copied to the port in Open.
        /// </summary>
        public int ReadTimeout = 3000;
        public int WriteTimeout = 3000;

        public SerialPortClass()
        {

        }

        /// <summary>
        /// 接收到数据时回传事件
        /// </summary>
        public event Action<byte[]> ReceiveMsgChanged;

        /// <summary>
        /// 获取当前连接上的串口
        /// </summary>
        /// <returns>返回串口号列表</returns>
        public List<string> GetSerialPort()
        {
            // Returns an empty list when no ports exist or enumeration throws, never null.
            List<string> Com_list = new List<string>();

            try
            {
                //获取有多少个COM口
                string[] sPortNameArr = SerialPort.GetPortNames();
                if (sPortNameArr.Length > 0)
                {
                    foreach (string name in sPortNameArr)
                    {
                        Com_list.Add(name);
                    }
                }

                return Com_list;
            }
            catch (Exception)
            {
                return Com_list;
            }

        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            bool result = false;
            // Calling Open on a port that is already open leaves result false and changes nothing.
            if (!serialPort.IsOpen)
            {
                try
                {
                    // 获取校验位
                    Parity parity;
                    // Names match ignoring case, so "even" gives Parity.Even; an unknown name
                    // leaves parity at its default value, Parity.None.
                    Enum.TryParse(Parity, true, out parity);

                    // 获取终止位
                    StopBits stopBits;
                    // Numeric text parses too, so the default "1" becomes StopBits.One; an
                    // unrecognised string leaves StopBits.None, which the port rejects, so Open
                    // returns false.
                    Enum.TryParse(StopBits, true, out stopBits);


                    // 串口号
                    serialPort.PortName = COM;

                    // 波特率
                    serialPort.BaudRate = BaudRate;

                    // 设置校验位
                    serialPort.Parity = parity;

                    // 数据位
                    serialPort.DataBits = DataBits;

                    // 设置终止位
                    serialPort.StopBits = stopBits;

                    // 定义缓存区大小
                    serialPort.ReadBufferSize = 484096;

                    serialPort.ReadTimeout = ReadTimeout;

                    serialPort.WriteTimeout = WriteTimeout;

                    serialPort.WriteBufferSize = 20971520;

                    // 每个字符对应一个字节（Latin-1），发送的字节不被改变
                    serialPort.Encoding = Encoding.GetEncoding(28591);

                    //打开串口 
                    serialPort.Open();
                    // Subscribed only after Open succeeds, so a failed open leaves no handler
                    // attached.
                    serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);

                    result = true;
                    //开启线程
                    isRun = true;

                    #region 队列监控
                    //开启接收线程，从队列中取出数据并触发外部事件
                    StartGetData = new Thread(GetData);
                    StartGetData.IsBackground = true;
                    StartGetData.Start();
                    #endregion
                }
                catch (Exception)
                {
                    // Any failure from the settings or from Open lands here, before the reader
                    // thread is started, and reports false.
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public bool Close()
        {
            bool result = false;
            if (serialPort != null)
            {
                // A port that is already closed still counts as success.
                if (serialPort.IsOpen)
                {
                    // Unsubscribing first stops new chunks being queued during shutdown; clearing
                    // isRun below ends GetData's loop.
                    serialPort.DataReceived -= serialPort1_DataReceived;
                    serialPort.Close();
                    serialPort.Dispose();
                    isRun = false;
                    //关闭线程
                    StartGetData.Abort();
                    result = true;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 串口数据处理
        /// </summary>
        /// <param name="sender">发送SerialPort事件的对象</param>
        /// <param name="e">包含与 SerialData 事件关联的数据的 System.IO.Ports.SerialDataReceivedEventArgs 对象</param>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                //获取接收缓冲区中数据字节
                int readCount = serialPort.BytesToRead;
                //声明字节数组
                byte[] readBuffer = new byte[readCount];
                //读取接收缓冲区中的数据
                serialPort.Read(readBuffer, 0, readCount);
                //将数据存入队列中
                lock (listDataRecv) listDataRecv.Enqueue(readBuffer);
            }
            catch (Exception)
            {
                // Read errors drop this event's data silently.
                return;
            }
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        public void SendCMD(string cmd)
        {
            // Unlike SendcmdToSerialPort, this reports a closed port to the user instead of
            // returning quietly.
            if (serialPort.IsOpen)
            {
                try
                {
                    SendcmdToSerialPort(cmd);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("Serial Port not open", "Tips", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="cmd"></param>
        public void SendcmdToSerialPort(string cmd)
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                try
                {
                    //清空缓冲区
                    serialPort.DiscardOutBuffer();
                    // Write(string) encodes with the port's Encoding, Latin-1, one byte per char,
                    // not UTF-8 as in the hex helpers.
                    serialPort.Write(cmd);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Instruction sending failure,cause：{0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// ASCII转16进制
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string ASCIITransToHEX(string input)
        {
            // Example: "AB" gives "41 42"; non-ASCII text gives several pairs per character, such
            // as two for "é".
            byte[] newByte = Encoding.UTF8.GetBytes(input);
            StringBuilder sb = new StringBuilder();
            foreach (var item in newByte)
            {
                sb.Append(item.ToString("X2"));
                sb.Append(" ");
            }
            // Trim removes the space left after the last pair.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// 16进制转ascii
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string HEXTransToASCII(string input)
        {
            // Tokens are read two digits at a time, so "414243" and "41 42 43" both give "ABC";
            // consecutive spaces give empty tokens that add nothing.
            string[] inpArr = input.Split(' ');
            StringBuilder sb = new StringBuilder();
            foreach (var item in inpArr)
            {
                for (int i = 0; i < item.Length; i = i + 2)
                {
                    string newItem = "";
                    if (i + 2 <= item.Length)
                    {
                        newItem = item.Substring(i, 2);
                    }
                    else
                    {
                        // An odd trailing digit is read alone: "41 4" gives 'A' and then the
                        // character with code 4.
                        newItem = item.Substring(i, 1);
                    }
                    // Non-hex text makes Convert.ToInt32 throw, and nothing in this method catches
                    // it.
                    int decValue = Convert.ToInt32(newItem, 16);
                    // Each value becomes the character with that code, so this undoes
                    // ASCIITransToHEX only for ASCII input, because that method encodes with
                    // UTF-8.
                    sb.Append((char)decValue);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public void GetData()
        {
            while (isRun)
            {
                // Each pass dequeues at most one chunk, so a backlog drains at roughly one chunk
                // per 10 ms.
                Thread.Sleep(10);
                try
                {
                    lock (listDataRecv)
                    {
                        if (listDataRecv.Count > 0)
                        {
                            // The handler runs inside the lock, so DataReceived waits until it
                            // returns before it can enqueue.
                            ReceiveMsgChanged?.Invoke(listDataRecv.Dequeue());
                        }
                    }
                }
                catch (Exception)
                {
                    // A throwing handler loses that chunk, which is already dequeued, but the loop
                    // keeps running.
                    continue;
                }
            }
        }
    }
}
