/*
 * Keeps a TCP client connection to IP:Port and passes everything it gets to the ReceiveMsgChanged
 * event. Connect pings the host and opens the socket with a 15 s limit. It then posts an
 * asynchronous receive, starts a display thread and starts a detection thread, in that order.
 * Received chunks go into a queue guarded by mutx, and the display thread drains it and raises the
 * event, which also carries UTF-8 status and error text. The detection thread polls the socket
 * every 3 s and calls Connect again when the link looks dropped; each new thread replaces the
 * previous one by comparing itself with the stored thread field.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace X_SerialPort_NET.Communication
{
    /// <summary> TCP客户端功能模块 Client </summary> 为了防止误触发，建议拷贝处理
    public class TCPClientClass
    {
        #region 外部方法定义

        /// <summary> 接收数据结构体 </summary>
        public event Action<byte[]> ReceiveMsgChanged;

        #endregion 外部方法定义

        #region 内部变量定义

        /// <summary> IP地址 </summary>
        public string IP { get; set; }

        /// <summary> post端口号 </summary>
        public int Port { get; set; }

        /// <summary>
        /// Replaced on every Connect call; the previous socket is closed first, which ends its
        /// pending receive.
        /// </summary>
        private Socket client;  //tcp对象_client

        /// <summary> Client开启状态的标记  true:开启 false:关闭 </summary>
        private bool TCPClientIsOpen = false;

        /// <summary> 连接状态 </summary>
        public bool IsConnect = false;

        /// <summary> 用于判断检测掉线频率 </summary>
        private int DisconnectCount = 0;

        /// <summary>
        /// Shared by every read; ReceiveCallback copies each chunk out before posting the next
        /// read, which reuses it, and one read delivers at most 1024 bytes.
        /// </summary>
        private byte[] buffer = new byte[1024];  //数据接收的临时缓存区
        /// <summary>
        /// Guards listDataRecv between the receive callback (enqueue), the display thread (dequeue)
        /// and Close (clear).
        /// </summary>
        private object mutx = new object();      //定义锁
        private Queue<byte[]> listDataRecv = null;  //用来存储接收到数据的Queue队列

        /// <summary> 断线检测线程 </summary>
        private Thread DroppedLineDetectionThread;

        /// <summary> 接收数据显示线程 </summary>
        private Thread thread_showMsg;

        /// <summary>
        /// Run flag of the display loop: set by StartThread, cleared by Close.
        /// </summary>
        private bool isRun;

        #endregion 内部变量定义

        #region 掉线自动重连

        /// <summary> 构造函数 </summary>
        public TCPClientClass()
        {
            listDataRecv = new Queue<byte[]>();
        }

        /// <summary> 启动断开连接监测方法 </summary>
        private void StartDroppedLineDetection()
        {
            // Set before the thread starts so the new loop's first check passes; storing the new
            // thread in DroppedLineDetectionThread is what makes an older detection loop stop.
            TCPClientIsOpen = true;
            DroppedLineDetectionThread = new Thread(new ThreadStart(DataTCPClientProc));
            // Background, so this thread does not keep the process alive.
            DroppedLineDetectionThread.IsBackground = true;
            DroppedLineDetectionThread.Start();
        }

        /// <summary> 断开连接检测方法 </summary>
        private void DataTCPClientProc()
        {
            // A newer detection thread, started by Connect, takes over from this one.
            while (TCPClientIsOpen && DroppedLineDetectionThread == Thread.CurrentThread)
            {
                try
                {
                    // A null socket, or one whose poll throws, counts as not connected.
                    bool isConnect = IsConnected(client);

                    // && binds before ||, so the link is treated as dropped when a non-null socket
                    // fails the poll, or when the socket reports no local endpoint.
                    if (client != null && !isConnect || client.LocalEndPoint == null)
                    {
                        IsConnect = false;
                        // Counts drops seen in a row: the first failed check reports 1, and each
                        // failed reconnect adds 1 on the next pass 3 s later; Connect resets it on
                        // success.
                        DisconnectCount = DisconnectCount + 1;
                        string msgDisconnect = string.Format("detected IP:{0} disconnect,start reconnecting,current frequency：{1} \r\n", IP, DisconnectCount);
                        // Status text goes through the same event as received data, as UTF-8
                        // bytes, so handlers cannot tell the two apart by type.
                        ReceiveMsgChanged?.Invoke(Encoding.UTF8.GetBytes(msgDisconnect));  //定义数值接收托管函数

                        // Connect() runs on this detection thread and, on success, starts a new
                        // receive loop, a new display thread and a new detection thread, which
                        // take over; this loop and the old display thread end at their next check.
                        if (Connect())
                        {
                            DisconnectCount = 0;
                            string msgReconnect = string.Format("IP:{0} automatic reconnection succeeded{1}", IP, "\r\n");
                            ReceiveMsgChanged?.Invoke(Encoding.UTF8.GetBytes(msgReconnect));  //定义数值接收托管函数
                        }
                    }
                    else
                    {
                        // Callers can read this public field, but it can lag a drop by up to one
                        // check interval.
                        IsConnect = true;
                    }
                    // Check interval; after a failed reconnect the next attempt starts at least 3
                    // s later, on top of the up to 15 s Connect may wait.
                    Thread.Sleep(3000);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary> 连接检测方法 </summary>
        public bool IsConnected(Socket socket)
        {
            try
            {
                if (socket != null)
                {
                    // Poll with a 1 µs wait returns true when data can be read or when the peer
                    // has closed or reset the connection; readable with zero bytes available means
                    // the peer closed, so the result is false. Exceptions from Poll or Available
                    // also yield false.
                    return !(socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0);
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion 掉线自动重连

        #region 端口打开與关闭

        /// <summary> 开启端口 </summary>
        /// <returns>成功返回true,失败返回false</returns>
        public bool Connect()
        {
            try
            {
                if (client == null)
                {
                    client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    // Closing the previous socket ends its outstanding BeginReceive, whose
                    // callback then returns or has its exception swallowed.
                    client.Close();
                    client = null;
                    client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                //Ping检测
                Ping p = new Ping();
                PingReply rep;
                // Ping.Send blocks the calling thread; if it throws, e.g. for a null IP, the
                // matching catch below reports it and returns false.
                rep = p.Send(IP);//发送目标主机的IP地址
                p.Dispose();
                // A host that does not answer ICMP echo is refused here even if its TCP port is
                // open.
                if (rep.Status != IPStatus.Success)//如果状态不是成功
                {
                    string strLog = "Connection failure,cause：" + "IP unreachable";
                    byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                    ReceiveMsgChanged?.Invoke(bMsgLog);
                    return false;
                }

                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);//允许端口复用
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);  //开启心跳包
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, true);  //使用SO_DONTROUTE标志
                // Both 15000 ms timeouts apply to the blocking Send in sendMsg and to blocking
                // receives, not to BeginConnect, whose limit is the WaitOne below.
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 15000);       //发送超时时间，设置为0，表示无限等待
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 15000);    //接收超时时间，设置为0，表示无限等待
                client.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true); //必须启用调试功能
                // IPAddress.Parse accepts only a literal address, so a host name throws
                // FormatException here and is reported by the general catch.
                IPEndPoint point = new IPEndPoint(IPAddress.Parse(IP), Port);
                IAsyncResult result = client.BeginConnect(point, null, null);
                // Waits up to 15 s for the connect; false means a timeout, so the socket is closed
                // and no threads are started.
                bool success = result.AsyncWaitHandle.WaitOne(15000, true);
                if (success)
                {
                    try
                    {
                        // EndConnect rethrows the outcome of the attempt, e.g. a refused
                        // connection as SocketException.
                        client.EndConnect(result);
                        Console.WriteLine("连接成功");
                        // Resets the drop counter shared with the detection loop, so a later drop
                        // is counted again from 1.
                        DisconnectCount = 0;  //复位掉线检测计数
                        IsConnect = true;
                    }
                    catch (SocketException e)
                    {
                       string strLog = "Connection failure,cause：" + e.Message;
                        byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                        ReceiveMsgChanged?.Invoke(bMsgLog);
                        client.Close();
                        return false;
                    }
                }
                else
                {
                    //超时
                    Console.WriteLine("连接超时");
                    client.Close();
                    return false;
                }

                // Reached only after a confirmed connect. Posting the receive first means data
                // arriving now is queued, and the new display and detection threads replace any
                // from an earlier Connect, which exit at their next loop check.
                ReceiveData();
                StartThread();
                StartDroppedLineDetection();
                return true;
            }
            catch (SocketException ex)
            {
                // Each handler below sends the same failure text plus the exception message
                // through ReceiveMsgChanged and returns false.
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (System.ObjectDisposedException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentNullException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (Exception ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
        }

        /// <summary> 关闭此端口 </summary>
        /// <returns>成功返回true,失败返回false</returns>
        public bool Close()
        {
            try
            {
                // These flags only end the loops; each thread finishes its current sleep (up to 20
                // ms or 3000 ms) before it sees them. They are cleared before the socket closes, so
                // the detection thread does not take the closed socket for a dropped link.
                isRun = false;                               //停止接收数据线程
                TCPClientIsOpen = false;                    //关闭端口检测线程标记
                // Shutdown and Disconnect need a connected socket, so a dropped or never-connected
                // socket only gets Close in the else branch.
                if (client != null && client.Connected)
                {
                    client.Shutdown(SocketShutdown.Both);          // 禁用某Socket 上的发送和接收功能
                    client.Disconnect(true);                 // 立即关闭当前Socket对象, 不能再进行发送和接收数据操作
                    client.Close();                          // 依次调用Dispose 方法
                    client.Dispose(); //释放资源
                }
                else
                {
                    client?.Close();                         // 链路已断开或连接失败时也释放Socket
                }
                // Taken so the clear does not race the receive callback or the display thread; a
                // chunk already dequeued may still be raised.
                lock (mutx)
                {
                    listDataRecv.Clear();                    //清空消息队列
                }
                // Returns true even when client was null.
                return true;
            }
            catch (Exception ex)
            {
                string strLog = "Shutdown failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
        }

        #endregion 端口打开與关闭

        #region 后台读取数据消息

        /// <summary> 启动Client读取数据 </summary>
        private void ReceiveData()
        {
            //异步接收数据
            client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), null);
        }

        /// <summary> 当后台数据有更新后会触发此方法，把数据存入队列里 </summary>
        private void ReceiveCallback(IAsyncResult ar)//这里也是异步接收数据
        {
            // Any exception here, e.g. ObjectDisposedException after Close, is swallowed and ends
            // the receive chain without posting another read or reporting anything.
            try
            {
                // After Close the socket is no longer connected, so the chain ends here without
                // posting another read.
                if (client == null || !client.Connected)
                {
                   return;
                }
                int length = client.EndReceive(ar);
                // A zero length means the peer closed the connection; no further read is posted,
                // and the next detection poll sees the socket readable with no bytes available and
                // treats the link as dropped.
                if (length > 0)
                {
                    // Copied because buffer is reused by the next read; a 3000-byte burst arrives
                    // as at least three items, e.g. 1024, 1024 and 952 bytes, and chunk borders
                    // need not match the sender's messages.
                    byte[] bTemp = new byte[length];
                    Array.Copy(buffer, 0, bTemp, 0, length);
                    if(client == null || !client.Connected)
                    {
                        return;
                    }
                    lock (mutx)
                    {
                        listDataRecv.Enqueue(bTemp);
                    }
                    // Posting the next read from inside the callback keeps one receive outstanding
                    // at a time, so chunks are enqueued in arrival order.
                    client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), null);//接收下一个消息(因为这是一个递归的调用，所以这样就可以一直接收消息了）
                }
            }
            catch (SocketException)
            { }
            catch (ObjectDisposedException)
            { }
            catch (ArgumentNullException)
            { }
            catch (ArgumentOutOfRangeException)
            { }
            catch (InvalidOperationException)
            { }
            catch (Exception)
            { }
        }

        /// <summary> 开启线程在 </summary>
        public void StartThread()
        {
            // Set before the thread starts so its first loop check passes; storing the new thread
            // in thread_showMsg makes an older display loop exit.
            isRun = true;
            // Not marked background, so this thread keeps the process alive until isRun is
            // cleared.
            thread_showMsg = new Thread(new ThreadStart(Fun_showMsg));
            thread_showMsg.Priority = ThreadPriority.BelowNormal;//线程的优先级及抢占CPU时间的多少有关，线程的优先级别越高打印机抢占到的CPU的机率越大，线程执行的速度也会越快。ThreadPriority.BelowNormal
            thread_showMsg.Start();
        }

        /// <summary> 循环获取信息队列里的信息并判断 </summary>
        private void Fun_showMsg()
        {
            // A newer display thread, started by Connect, takes over from this one.
            while (isRun && thread_showMsg == Thread.CurrentThread)
            {
                try
                {
                    // The event is raised while mutx is held, so a slow handler delays the receive
                    // callback's enqueue and Close's clear.
                    lock (mutx)
                    {
                        // One chunk is taken per pass, so with the 20 ms sleep the queue drains at
                        // no more than 50 chunks per second (1000 / 20).
                        if (listDataRecv != null && listDataRecv.Count > 0)
                        {
                            //信息队列中含有数据执行显示
                            var bytesrec = listDataRecv.Dequeue();
                            if (bytesrec != null)
                            {
                                ReceiveMsgChanged?.Invoke(bytesrec);//定义数值接收托管函数
                            }
                        }
                    }
                }
                catch (Exception)
                { }
                Thread.Sleep(20);
            }
        }

        #endregion 后台读取数据消息

        #region 发送数据

        /// <summary> 发送Byte类型的数据,成功返回true,失败返回false </summary>
        public bool sendMsg(byte[] Msg)
        {
            try
            {
                // Send blocks up to the 15 s SendTimeout set in Connect; a timeout surfaces as
                // SocketException and is reported below.
                if (client != null && client.Connected)
                {
                    client.Send(Msg);
                    return true;
                }
                // Nothing was sent because the client was null or not connected.
                return false;
            }
            catch (SocketException ex)
            {

               // Every handler reports the send failure with the exception message through
               // ReceiveMsgChanged and returns false; a null Msg lands in the
               // ArgumentNullException branch.
               string strLog = "Send failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ObjectDisposedException ex)
            {

                string strLog = "Send failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentNullException ex)
            {
                string strLog = "Send failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (Exception ex)
            {
                string strLog = "Send failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                ReceiveMsgChanged?.Invoke(bMsgLog);
                return false;
            }
        }

        #endregion 发送数据
    }
}
