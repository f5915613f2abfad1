/*
 * Sets up a UDP link between a local "ip:port" and a remote "ip:port", after first checking that
 * both addresses answer a ping. Once Connect succeeds, one background thread receives datagrams
 * into a queue guarded by mutx and a second thread drains that queue and raises UDPRcvMsgChanged
 * with each payload. The same event also carries UTF-8 status and error text. sendMsg tries the
 * remote endpoints in list order, moving to the next one when an asynchronous send fails, and
 * waits up to about three seconds for one to succeed. Connect must run before sending or
 * receiving; Close and Dispose clear the loop flags so both threads leave their loops.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System;
using System.Collections.Generic;

namespace X_SerialPort_NET.Communication
{
    public class UDPClass
    {
        /// <summary>
        /// One received datagram: its own copy of the payload, plus the sender written as text in
        /// "ip:port" form; dataType keeps its default.
        /// </summary>
        public class classData
        {
            public byte[] data;
            public string dataType="recv";
            public string source = "";
        }

        #region variable
        /// <summary>
        /// Replaced on each Connect and set to null by Close; the receive thread, sendMsg and
        /// SendCallback all use whichever socket is current.
        /// </summary>
        private Socket udpSocket;
        /// <summary>
        /// Order is send order: index 0 is the configured remote, and index 1 is the sender most
        /// recently seen by ReceiveLoop that differs from it.
        /// </summary>
        public List<EndPoint> list_remoteEndPoint = new List<EndPoint>();
        /// <summary>
        /// Filled by the receive thread and drained by the display thread, always under mutx.
        /// </summary>
        private Queue<classData> listDataRecv = new Queue<classData>();

        /// <summary>
        /// Reused by every receive, so each datagram is copied out before it is queued.
        /// </summary>
        private byte[] buffer = new byte[1024];
        
        /// <summary>
        /// Controls the display loop; isRunning, declared further down, controls the receive loop.
        /// </summary>
        private bool isRun=false;
        public IPEndPoint socketEndPoint;
        private Thread receiveThread;
        /// <summary>
        /// Handlers receive both datagram payloads and encoded status text through this one event,
        /// with nothing in the argument type to tell them apart.
        /// </summary>
        public event Action<byte[]> UDPRcvMsgChanged;
        #endregion

        #region 属性

        /// <summary>
        /// Both properties are "ip:port" text: Connect pings and parses the part before ':' and
        /// uses the part after it as the port.
        /// </summary>
        public string IP_Host{get;set;}
        public string IP_Remote{get;set;}
        #endregion

        #region connect
        /// <summary>
        /// Returns false after raising the event with a reason on any failure. For a host value
        /// such as "&lt;ip&gt;:8000", the text before the colon is pinged and the socket is bound
        /// to port 8000.
        /// </summary>
        public bool Connect()
        {
            try
            {
                //确认终端IP是否可达
                Ping ping = new Ping();
                // A failure thrown by Ping itself is handled by one of the catch blocks below
                // rather than by the status checks.
                PingReply pingReply = ping.Send(IP_Host.Split(':')[0]);
                if (pingReply.Status!= IPStatus.Success)
                {
                    string strLog = "Host ip unreachable";
                    byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                    UDPRcvMsgChanged?.Invoke(bMsgLog);
                    return false;

                }
                //确认远端终端IP是否可达
                pingReply = ping.Send(IP_Remote.Split(':')[0]);
                if (pingReply.Status != IPStatus.Success)
                {
                    string strLog = "Remote terminal ip unreachable";
                    byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                    UDPRcvMsgChanged?.Invoke(bMsgLog);
                    return false;

                }

                // Both addresses must answer a ping before the socket is created and bound. A
                // socket left from an earlier Connect is closed first.
                udpSocket?.Close();
                udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // The configured remote goes to index 0; any equal entry already in the list is
                // removed first, and entries from earlier sessions stay behind it.
                enqueueFirst(new IPEndPoint(IPAddress.Parse(IP_Remote.Split(':')[0]), int.Parse(IP_Remote.Split(':')[1])));

                socketEndPoint = new IPEndPoint(IPAddress.Parse(IP_Host.Split(':')[0]), int.Parse(IP_Host.Split(':')[1]));
                // Binding fails with SocketException if the local address or port cannot be used,
                // which the first catch handles.
                udpSocket.Bind(socketEndPoint);

                // The receive thread is started only if it is not already running; one still
                // alive after Close keeps running on the new socket. The display thread below is
                // started on every successful Connect.
                isRunning = true;
                if (receiveThread == null || !receiveThread.IsAlive)
                {
                    receiveThread = new Thread(ReceiveLoop);
                    receiveThread.Start();
                }



                thread_showMsg = new Thread(new ThreadStart(Fun_showMsg));
                // Set before Start so the display loop's first check already sees true.
                isRun = true;
                thread_showMsg.Priority = ThreadPriority.BelowNormal;
                thread_showMsg.Start();
                return true;
            }
            catch (SocketException ex)
            {
                // Only this catch closes the socket; the other failures leave it as it is.
                udpSocket?.Close();
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ObjectDisposedException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentNullException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (Exception ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }

        }
        #endregion

        #region close
        /// <summary>
        /// Clearing both flags stops each loop after its current pass. Closing the socket makes a
        /// ReceiveFrom that is blocked throw; the receive loop catches that and then rechecks
        /// isRunning.
        /// </summary>
        public bool Close()
        {
            try
            {
                isRun = false;
                isRunning = false;
                // The thread reference is dropped without waiting for the thread to finish.
                thread_showMsg = null;
                if (udpSocket != null)
                {
                    udpSocket.Close();
                        
                }
                // Once the socket is null, a later sendMsg fails inside its try block and returns
                // false.
                udpSocket = null;
                return true;
            }
            catch (SocketException ex)
            {
                string strLog = "Socket error：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ObjectDisposedException ex)
            {
                string strLog = "The socket is closed：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (Exception ex)
            {
                string strLog = ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
        }
        #endregion

        #region receive
        bool isRunning = false;
        /// <summary>
        /// Each pass sleeps 20 ms, blocks in ReceiveFrom, copies the bytes with the sender's text
        /// into the queue, and then reorders the endpoint list. Every exception is swallowed, so
        /// the loop only ends when isRunning is false.
        /// </summary>
        private void ReceiveLoop()
        {
            while (isRunning)
            {
                try
                {
                    Thread.Sleep(20);
                    // Only a placeholder: ReceiveFrom overwrites it with the sender's address.
                    EndPoint receivedEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    int bytesRead = udpSocket.ReceiveFrom(buffer, ref receivedEndPoint);

                    if (bytesRead > 0)
                    {

                        classData data = new classData();
                        data.data= new byte[bytesRead];
                        Array.Copy(buffer, 0, data.data, 0, bytesRead);  
                        data.source = receivedEndPoint.ToString();
                        lock (mutx)
                        {
                            listDataRecv.Enqueue(data);
                        }

                        // Compares text forms. Example: with list [R, A], a packet from B gives
                        // [R, B, A]; a later packet from A gives [R, A, B], so replies try R
                        // first, then the latest other sender.
                        if (list_remoteEndPoint[0].ToString()!= receivedEndPoint.ToString())
                        {
                            enqueue(1,receivedEndPoint);
                        }                          
                    }
                }
                catch (SocketException)
                {
                }
                catch (Exception)
                {
                }
            }

        }
        #endregion

        #region send
        private int currentIndex = 0;
        /// <summary>
        /// Runs when an asynchronous send completes. On success it records the endpoint at
        /// currentIndex. On failure it advances currentIndex and resends the same data to the next
        /// endpoint, chaining until one succeeds. When the list runs out, currentIndex equals
        /// Count, which ends the wait in sendMsg.
        /// </summary>
        private void SendCallback(IAsyncResult result)
        {
            byte[] data = (byte[])result.AsyncState;
            try
            {
                udpSocket.EndSendTo(result);
                // For UDP, a completed send means the datagram was handed to the local stack, not
                // that the remote received it.
                firstSuccessfulEndPoint = list_remoteEndPoint[currentIndex].ToString();
            }
            catch (Exception)
            {
                currentIndex++;
                if (currentIndex < list_remoteEndPoint.Count)
                {
                    firstSuccessfulEndPoint = "";
                    EndPoint e = list_remoteEndPoint[currentIndex];
                    udpSocket.BeginSendTo(data, 0, data.Length, SocketFlags.None, e, new AsyncCallback(SendCallback), data);
                }
            }
        }

        string firstSuccessfulEndPoint = "";
        /// <summary>
        /// Resets the state it shares with SendCallback, starts a send to index 0, and polls every
        /// 100 ms. With an empty list no send starts and the loop condition 0 &lt; 0 is false, so
        /// it returns false with "".
        /// </summary>
        public bool sendMsg(byte[] data, out string remoteEndPoint)
        {
            remoteEndPoint = "";
            currentIndex = 0;
            firstSuccessfulEndPoint = "";
            try
            {

                if (currentIndex < list_remoteEndPoint.Count)
                {                    
                    EndPoint e = list_remoteEndPoint[currentIndex];
                    udpSocket.BeginSendTo(data, 0, data.Length, SocketFlags.None,e, new AsyncCallback(SendCallback), data);
                }

                // Ticks are 100 ns units, so dividing the difference by 10,000,000 gives seconds;
                // the wait ends once more than 3.0 seconds have passed.
                long ltb = DateTime.Now.Ticks;
                while ( currentIndex < list_remoteEndPoint.Count
                    &&firstSuccessfulEndPoint==""
                    && (DateTime.Now.Ticks - ltb) / 10000000.0 <= 3)
                {
                    System.Threading.Tasks.Task.Delay(100).Wait();
                }

                // If the wait timed out first, this is "" and false is returned, even though a
                // callback may still record a success later.
                remoteEndPoint = firstSuccessfulEndPoint;

                if (firstSuccessfulEndPoint!="")
                {
                    return true;
                }
                else
                {
                    return false;
                }
                   
            }
            catch (SocketException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ObjectDisposedException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentNullException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
            catch (Exception ex)
            {
                string strLog = "Connection failure,cause：" + ex.Message;
                byte[] bMsgLog = Encoding.UTF8.GetBytes(strLog);
                UDPRcvMsgChanged?.Invoke(bMsgLog);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Shared lock object used by both background threads.
        /// </summary>
        private object mutx = new object();


        #region display

        private Thread thread_showMsg;
        /// <summary>
        /// Delivers at most one datagram per 20 ms pass. The handler runs while mutx is held, so
        /// the receive thread cannot enqueue until the handler returns.
        /// </summary>
        public void Fun_showMsg()
        {
            while (isRun)
            {
                try
                {
                    Thread.Sleep(20);
                    lock (mutx)
                    {
                        if (listDataRecv.Count > 0)
                        {
                            classData data = listDataRecv.Dequeue();
                            byte[] bMsg = data.data;
                            if (bMsg != null)
                            {

                                UDPRcvMsgChanged?.Invoke(bMsg);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        #endregion

        #region Dispose
        private bool disposedValue;
        /// <summary>
        /// disposedValue makes repeated calls do nothing. Only the disposing branch does work: it
        /// stops both loops and closes and disposes the socket, but leaves the field set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // 停止接收线程和显示线程
                    isRun = false;
                    isRunning = false;
                    if (udpSocket != null)
                    {
                        udpSocket.Close();
                        udpSocket.Dispose();

                    }
                }



                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入“Dispose(bool disposing)”方法中
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region auxiliary function
        /// <summary>
        /// Moves item to position 1, removing any earlier equal entry first, so the list keeps one
        /// entry per endpoint.
        /// </summary>
        void enqueue(int index, EndPoint item)
        {
            if (list_remoteEndPoint.Contains(item))
            {
                list_remoteEndPoint.Remove(item);
            }
            list_remoteEndPoint.Insert(1, item);
        }
        /// <summary>
        /// Same as enqueue, but places item at position 0.
        /// </summary>
        void enqueueFirst(EndPoint item)
        {
            if (list_remoteEndPoint.Contains(item))
            {
                list_remoteEndPoint.Remove(item);
            }
            list_remoteEndPoint.Insert(0, item);
        }
        /// <summary>
        /// Each dotted group may be any 1–3 digits, up to 999, and the port must be 0–65535. For
        /// example, 65535 matches through the 6553[0-5] branch, while 65536 fails every branch.
        /// </summary>
        public bool judgeIPAdressPort(string str,out string ip,out int port)
        {
            // 端口为0-65535，其后不能再有字符
            string pattern = @"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}:(?:[0-9]{1,4}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]|6553[0-5])$";
            // Set before matching, so a false return leaves "" and 0.
            ip = "";port=0;
            if (Regex.IsMatch(str, pattern))
            {
                string[] arr = str.Split(':');
                ip = arr[0];
                port = int.Parse(arr[1]);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
