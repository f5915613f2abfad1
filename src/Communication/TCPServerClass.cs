/*
 * Runs a TCP listener on the configured IP and Port, accepts clients asynchronously, and gathers
 * the bytes each client sends into one shared queue. A background thread empties that queue and
 * raises ReceiveMsgChanged once per received chunk. Connect binds the socket, resets the client
 * list, starts the accept chain and starts the display thread. Each accepted client gets a
 * ClientState and its own receive loop, and the accept is re-armed after every attempt. A
 * zero-byte read or a receive exception drops the client and raises ClientDisConnected. sendMsg
 * broadcasts to the clients, Close and Dispose shut everything down, and mutx guards the queue and
 * the client list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using X_SerialPort_NET.Common;
using System.Windows.Forms;

namespace X_SerialPort_NET.Communication
{
    public class TCPServerClass
    {

        /// <summary>
        /// Listening socket, created anew by each Connect; AcceptCallback and ReceiveCallback
        /// return early when it is null.
        /// </summary>
        private Socket server;

        /// <summary>
        /// Filled by ReceiveCallback on I/O callback threads and drained by Fun_showMsg; Enqueue,
        /// Dequeue and Clear are done under mutx.
        /// </summary>
        private Queue<classData> listDataRecv = new Queue<classData>();
        /// <summary>
        /// Connect closes the sockets in this list and then replaces it with a new list, so a
        /// reference taken before Connect goes stale.
        /// </summary>
        public List<ClientState> clientSockets = new List<ClientState>();
        private object mutx = new object();      //定义锁，保护接收队列和客户端列表

        public List<string> ClientIpEndPoint = new List<string>();

        // 定义委托类型
        public delegate void DataReceivedCallback(byte[] data);

        // 定义事件
        public event Action<byte[]> ReceiveMsgChanged;
        public event DataReceivedCallback OnDataReceived;
        //定义客户端连接事件
        public event Action<string> ClientConnected;
        public event Action<string> ClientDisConnected;

        // IP地址
        public string IP
        { get; set; }

        // 端口号
        public int Port
        { get; set; }

        private byte[] buffer;
        /// <summary>
        /// Loop condition of Fun_showMsg: StartThread sets it, Close clears it, and Dispose clears
        /// it only when server is non-null.
        /// </summary>
        public bool isRun;
        private bool disposedValue;

        /// <summary>
        /// 取消令牌
        /// </summary>
        private CancellationTokenSource cancellationTokenSource_recv;

        /// <summary>
        /// Cancelling these tokens does not abort pending socket operations; the callbacks test
        /// them on entry and return.
        /// </summary>
        private CancellationToken cancellationToken_recv;
        private CancellationTokenSource cancellationTokenSource_acce;

        private CancellationToken cancellationToken_acce;

        public Thread thread_showMsg;

        /// <summary>
        /// Each call starts one more display thread, and Connect calls it on every successful
        /// start.
        /// </summary>
        public void StartThread()
        {
            isRun = true;
            thread_showMsg = new Thread(Fun_showMsg);
            thread_showMsg.Priority = ThreadPriority.BelowNormal;
            thread_showMsg.Start();
        }

        /// <summary>
        /// 创建TCP连接
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Every failure becomes UTF-8 text raised through ReceiveMsgChanged, the same event
            // that carries client data, and Connect returns false.
            try
            {
                // 创建socket对象
                server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                //关闭TCP保活
                server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, false);

                // 创建端点对象
                IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse(IP), Port);

                // 绑定端点对象
                server.Bind(ipEndPoint);

                // 开始监听,backlog为挂起连接队列长度
                server.Listen(10);

                //创建取消线程令牌
                cancellationTokenSource_recv = new CancellationTokenSource();
                cancellationToken_recv = cancellationTokenSource_recv.Token;
                cancellationTokenSource_acce = new CancellationTokenSource();
                cancellationToken_acce = cancellationTokenSource_acce.Token;
                // The pending receives of sockets left over from an earlier run then complete
                // through ReceiveCallback's early return or its exception paths.
                lock (mutx)
                {
                    foreach (ClientState item in clientSockets)
                    {
                        if (item.ClientSocket.Connected)
                        {
                            item.ClientSocket.Close();
                        }
                        item.ClientSocket.Dispose();
                    }
                    clientSockets = new List<ClientState>();
                }

                //开始异步接受客户端连接
                server.BeginAccept(new AsyncCallback(AcceptCallback), server);

                //创建新线程，用于显示消息
                StartThread();

                return true;
            }
            catch (SocketException ex)
            {
                // Only the socket-failure path closes the partly set-up listener.
                server?.Close();
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
            catch (ObjectDisposedException ex)
            {
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
            catch (ArgumentNullException ex)
            {
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
            catch (Exception ex)
            {
                string exStr = "Connection failure,cause：" + ex.Message;
                byte[] exbuffer = Encoding.UTF8.GetBytes(exStr);
                ReceiveMsgChanged?.Invoke(exbuffer);
                return false;
            }
        }
        /// <summary>
        /// 客户端信息
        /// </summary>
        public class ClientData
        {
            public string ip;
            public int port;
        }
        /// <summary>
        /// Static, so it is shared by every server instance; it gains an entry on each connect and
        /// loses it on a normal disconnect.
        /// </summary>
        public static List<ClientData> listClientDatas = new List<ClientData>();
        public void GetClientIP(Socket clientSocket)
        {
            var clientEndPoint = clientSocket.RemoteEndPoint as IPEndPoint;
            ClientData client = new ClientData();
            if (clientEndPoint != null)
            {
                var clientIP = clientEndPoint.Address;
                int clientPort = clientEndPoint.Port;
                client.port = clientPort;
                client.ip = clientIP.ToString();
                lock (listClientDatas) listClientDatas.Add(client);
            }
        }
        //* clientSockets 记录的是 连接服务端的客户端 的 Socket信息 |||| listClientDatas 记录的是 连接服务端的客户端 的 IP、端口 信息
        /// <summary>
        /// 客户端连接回调函数
        /// </summary>
        /// <param name="ar"></param>
        private void AcceptCallback(IAsyncResult ar)
        {
            // 检查是否取消接受连接
            if (cancellationToken_acce.IsCancellationRequested)
            {
                // Returning without calling BeginAccept ends the accept chain, and only a new
                // Connect starts another one.
                return;
            }

            if (server != null)
            {
                //获得客户端连接对象
                Socket ser = (Socket)ar.AsyncState;
                try
                {
                    Socket clientSocket = ser.EndAccept(ar);

                    // 将客户端连接存储在列表中
                    ClientState clientState = new ClientState(clientSocket);
                    // The client is registered before its first BeginReceive, so even an immediate
                    // disconnect finds it in the list to remove.
                    lock (mutx) clientSockets.Add(clientState); //    添加客户端连接状态

                    //获得客户端ip，将其存储在list中
                    GetClientIP(clientSocket);  // 添加客户端 ip 和 端口


                    // 开始异步接收数据
                    clientSocket.BeginReceive(clientState.Buffer, 0,clientState.Buffer.Length , SocketFlags.None, ReceiveCallback, clientState);

                    // 处理连接的客户端
                    HandleClientComm(clientSocket);

                    // Raised on the accept callback thread, not the UI thread, so a Windows Forms
                    // handler has to marshal to its controls.
                    OnClientConnected(clientState.IpEndPoint);
                }
                catch (SocketException)
                {
                    // 客户端连接后立即断开，放弃该连接
                }
                finally
                {
                    // 继续接受连接，即使本次连接失败
                    ser.BeginAccept(AcceptCallback, ser);
                }

            }

        }

        /// <summary>
        /// 异步接收客户端数据
        /// </summary>
        /// <param name="ar"></param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            //获得客户端连接状态
            ClientState clientState = (ClientState)ar.AsyncState;
            try
            {
                // After cancellation the pending receive is abandoned: EndReceive is not called
                // and no disconnect event is raised. For this reason, clients closed by Close
                // produce no ClientDisConnected event.
                if (cancellationToken_recv.IsCancellationRequested)
                {
                    return;
                }

                if (server == null)
                {
                    return;
                }

                // A graceful close by the peer makes EndReceive return 0, which takes the else
                // branch.
                int bytesRead = clientState.ClientSocket.EndReceive(ar);

                if (bytesRead > 0)
                {

                    classData data = new classData();
                    data.data = new byte[bytesRead];
                    // The chunk is copied because the same Buffer is reused by the next
                    // BeginReceive and would otherwise overwrite queued data.
                    Array.Copy(clientState.Buffer, data.data, bytesRead);
                    // The sender is tagged with the endpoint string captured at accept time, which
                    // stays readable after the socket closes.
                    data.source = clientState.IpEndPoint;

                    lock (mutx) listDataRecv.Enqueue(data);

                    //继续异步接收数据
                    //防止服务端关闭后出现报错，需要点击两下关闭窗口的错误
                    if (server == null)
                    {
                        return;
                    }
                    clientState.ClientSocket.BeginReceive(clientState.Buffer, 0, clientState.Buffer.Length, SocketFlags.None, ReceiveCallback, clientState);
                }
                else
                {
                    // On a graceful close, the client's listClientDatas entry is removed, the
                    // event is raised, and then the socket is dropped from clientSockets and
                    // disposed.
                    Console.WriteLine("Client disconnected.");
                    //将客户端地址从列表中移除
                    lock (listClientDatas) listClientDatas.RemoveAll(c => c.ip + ":" + c.port == clientState.IpEndPoint);
                    //触发客户端断开连接事件
                    ClientDisConnected?.Invoke(clientState.IpEndPoint);

                    //移除失去连接的客户端
                    lock (mutx) clientSockets.Remove(clientState);
                    clientState.ClientSocket.Close();
                    clientState.ClientSocket.Dispose();
                }
            }
            catch (SocketException )
            {
                // The exception paths, unlike the zero-byte path, leave listClientDatas unchanged.
                lock (mutx) clientSockets.Remove(clientState);
                clientState.ClientSocket.Close();
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
            }
            catch (ObjectDisposedException)
            {
                // Reached, for example, when Connect disposes this socket while a receive is
                // pending; Connect runs before the receive token is cancelled.
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
                lock (mutx) clientSockets.Remove(clientState);
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
                lock (mutx) clientSockets.Remove(clientState);
            }
            catch (ArgumentOutOfRangeException )
            {
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
                lock (mutx) clientSockets.Remove(clientState);
            }
            catch (InvalidOperationException )
            {
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
                lock (mutx) clientSockets.Remove(clientState);
            }
            catch (Exception)
            {
                Console.WriteLine("Client disconnected.");
                ClientDisConnected?.Invoke(clientState.IpEndPoint);
                lock (mutx) clientSockets.Remove(clientState);
            }
          
        }

        /// <summary>
        /// 客户端处理数据接收
        /// </summary>
        /// <param name="tcpClient"></param>
        private void HandleClientComm(Socket tcpClient)
        {

        }


        #region 关闭服务端

        /// <summary>
        /// 关闭服务端
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                // 取消所有线程
                if (cancellationTokenSource_recv != null)
                {
                    // Cancel runs first so that receives failing on the sockets closed below
                    // return early.
                    cancellationTokenSource_recv.Cancel();
                }
                if (cancellationTokenSource_acce != null)
                {
                    cancellationTokenSource_acce.Cancel();
                }
                // Fun_showMsg sees this after its current pass, so the thread can run for up to
                // about 50 ms more.
                isRun = false;
               
                //关闭客户端连接
                lock (mutx)
                {
                    foreach (ClientState cli in clientSockets)
                    {
                        // The sockets are closed but stay in the list; the next Connect disposes
                        // them and replaces the list.
                        cli.ClientSocket.Close();
                    }
                }
                // 关闭socket对象
                if (server != null)
                {
                    server.Close();
                    server.Dispose();
                    // Chunks that are still queued are discarded without being shown.
                    lock (mutx) listDataRecv.Clear();
                }
               

                return true;
            }
            catch (SocketException )
            {
                return false;
            }
            catch (ObjectDisposedException )
            {
                return false;
            }


        }
        #endregion

        /// <summary>
        /// 向所有客户端发送数据
        /// </summary>
        /// <param name="Msg"></param>
        /// <returns></returns>
        public bool sendMsg(byte[] Msg)
        {
            try
            {
                // The whole broadcast holds mutx, so receive callbacks wait to enqueue or remove
                // clients until every blocking Send returns.
                lock (mutx)
                {
                    //删除失去连接的客户端
                    for (int i = clientSockets.Count - 1; i >= 0; i--)
                    {
                        // Socket.Connected reflects the last operation, so a peer lost since then
                        // still passes this check and is sent to.
                        if (!clientSockets[i].ClientSocket.Connected) 
                        {
                            clientSockets[i].ClientSocket.Close();
                            clientSockets.RemoveAt(i);
                        }
                    }

                    //遍历集合，逐个向客户端发送数据
                    foreach (ClientState item in clientSockets)
                    {
                        // If one Send throws, the loop stops, the clients after it miss the
                        // message, and sendMsg returns false.
                        item.ClientSocket.Send(Msg);           
                    }
                }
                return true;
            }
            catch (SocketException )
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (ArgumentNullException )
            {
                return false;
            }
            catch (Exception )
            {
                return false;
            }
        }

        // 客户端连接信息类
        public class ClientState
        {
            public Socket ClientSocket { get; set; }
            public byte[] Buffer { get; set; }
            // 客户端地址，在连接时记录，断开后仍可读取
            public string IpEndPoint { get; set; }

            /// <summary>
            /// The remote endpoint is turned into a string once, here. Each client gets its own
            /// 1024-byte receive buffer.
            /// </summary>
            public ClientState(Socket clientSocket)
            { 
                ClientSocket = clientSocket;
                IpEndPoint = clientSocket.RemoteEndPoint.ToString();
                Buffer = new byte[1024];
            }
        }
        #region 释放资源
       

       /// <summary>
       /// Guarded by disposedValue, so a second call does nothing. Unlike Close, it clears isRun
       /// only when server is non-null.
       /// </summary>
       protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // 取消所有线程
                    cancellationTokenSource_recv?.Cancel();
                    cancellationTokenSource_acce?.Cancel();

                    
                    //关闭客户端连接
                    lock (mutx)
                    {
                        foreach (ClientState cli in clientSockets)
                        {
                            cli.ClientSocket.Close();
                        }
                    }
                    // 关闭socket对象
                    if (server != null)
                    {
                        server.Close();
                        server.Dispose();
                        lock (mutx) listDataRecv.Clear();
                        isRun = false;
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

        #region 显示数据
        public void Fun_showMsg()
        {

            // Count is read without the lock, while the Dequeue itself is under mutx.
            while (isRun)
            {
                try
                {
                    // Every queued chunk is handed on in each 50 ms pass, so the display keeps up
                    // with fast clients.
                    Thread.Sleep(50);
                    while (listDataRecv.Count > 0)
                    {
                        classData data;
                        lock (mutx) data = listDataRecv.Dequeue();
                        byte[] msg = data.data;
                        if (msg != null)
                        {
                            // Raised on this background thread. The empty catch below also
                            // swallows exceptions from handlers, so the loop keeps running.
                            ReceiveMsgChanged?.Invoke(msg);
                        }
                    }
                }
                catch (Exception )
                {
                }
            }
        }

        #region ASSCII和HEX的转换方法
        /// <summary>
        /// 将ASCII文本转换为十六进制显示
        /// </summary>
        /// <param name="input">ASCII文本字符串</param>
        /// <returns>转换后的十六进制文本的字符串</returns>
        public string ASCIITransToHEX(string input)
        {
            // Each UTF-8 byte becomes two uppercase hex digits followed by a space, and Trim
            // removes the last space. "AB" gives "41 42", "é" gives "C3 A9", and an empty input
            // gives an empty string.
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            StringBuilder hexString = new StringBuilder();

            foreach (byte b in bytes)
            {
                hexString.Append(b.ToString("X2"));
                hexString.Append(" ");
            }
            return hexString.ToString().Trim();
        }

        #endregion
        #endregion
        /// <summary>
        /// 客户端连接服务端函数
        /// </summary>
        /// <param name="clientInfo"></param>
        private void OnClientConnected(string clientInfo)
        {
            // Runs on the accept callback thread, only after the client's first receive has been
            // armed.
            ClientConnected?.Invoke(clientInfo);  // public event Action<string> ClientConnected;

           

        }
    }
}
