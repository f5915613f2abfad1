/*
 * Main window of a communication debugging tool. It opens a serial port, TCP server, TCP client or
 * UDP link, of the kind picked in cbx_agreement_mode, then sends and shows data over it.
 * btn_connect_Click opens the link through one of the connect/open methods, each of which
 * subscribes ReceiveDataCallback. Received byte arrays go into a locked queue that a background
 * thread drains: it formats each one as text or hex, may save it, and hands display and counters
 * to the UI thread with Invoke. Sending goes through SendData, once per click or on each tick of a
 * timer bound to the form. Connected and loop-sending states are read from the captions of
 * btn_connect and btn_send, in both languages, so those strings must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using X_SerialPort_NET.Common;
using X_SerialPort_NET.UI;
using X_SerialPort_NET.Communication;
using Timer = System.Timers.Timer;


namespace X_SerialPort_NET
{
    public partial class MainForm : Form
    {

        #region 全局变量，创建ResourceManager对象

        /// <summary>
        /// Keeps ThreadReceiveData looping. init sets it to true before the thread starts, and
        /// btn_Close_Click sets it to false, which ends the loop after its current pass.
        /// </summary>
        private bool isRun;                     //接收线程运行标志
        private Thread ReceiveDataThread;       //接收数据线程
        /// <summary>
        /// Non-null only while loop sending runs. TimerOpen creates it and TimerClose nulls it, and
        /// btn_connect_Click tests it for null to decide whether to stop the loop before
        /// disconnecting.
        /// </summary>
        private Timer loopSendTimer;            //循环发送计时器
        /// <summary>
        /// Mirrors txt_recv_path through its TextChanged handler. It is read on the receive thread
        /// when received data is saved.
        /// </summary>
        private string saveData_path = "";      //数据保存路径

        /// <summary>
        /// Each link object is set by its connect/open method on success and set back to null by
        /// its close method or by a failed connect.
        /// </summary>
        private TCPClientClass client;
        private TCPServerClass tcpServer;
        private SerialPortClass serialPort;
        private UDPClass UDP;

        #endregion

        /// <summary>
        /// Language defaults to "Chinese". Any other value selects English in MainForm_Load,
        /// because only the exact string "Chinese" is tested there.
        /// </summary>
        public MainForm(string Language = "Chinese")
        {
            InitializeComponent();

//启用按键监听
this.KeyPreview = true;

            // The position is computed by hand from the primary working area. For example, a
            // 1920-pixel-wide area and a 918-pixel-wide form give X = (1920 - 918) / 2 = 501.
            this.StartPosition = FormStartPosition.CenterScreen;
            Point center_point = new Point();
            center_point.X = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            center_point.Y = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
            this.Location = center_point;

            // Setting the index raises SelectedIndexChanged, because InitializeComponent has
            // already attached the handler. Index 0 is "Serial Port", so the serial panel is
            // filled and shown before the form first appears.
            cbx_agreement_mode.SelectedIndex = 0;
            cbx_agreement_mode.DrawMode=DrawMode.OwnerDrawFixed;
            // Mirrors the selected protocol text. SendData switches on this copy, and
            // cbx_agreement_mode_SelectedIndexChanged refreshes it.
            agreement_mode = cbx_agreement_mode.Text;
            txt_recv_path.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop)+"\\Log";
            // Only stored here. MainForm_Load reads it to pick the first culture.
            startLanguage = Language;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Captured once at load. btn_Max_Click always restores to these load-time bounds, not
            // to wherever the window was before it was maximized.
            originalBounds=Bounds;
            init();


            // init has already applied a language based on lab_language_change. This call runs
            // afterwards and replaces it with the culture from the constructor argument.
            if (startLanguage=="Chinese")
            {
                SetLanguage("zh-CN");
            }
            else
            {
                SetLanguage("en-US");
            }
            
        }

        #region 实现发送和接收的计数器效果

        //定义基本变量

        private int _ReceiveCount = 0;
        /// <summary>
        /// Number of received messages. The receive thread sets it, so the label update is
        /// marshalled with Invoke, which blocks that thread until the UI thread has run the
        /// delegate.
        /// </summary>
        private int ReceiveCount
        {
            get { return _ReceiveCount; }
            set
            {
                _ReceiveCount = value;
                if (this != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        label_number.Text = _ReceiveCount.ToString() + "/" + _SendCount.ToString();

                    }));
                }
            }
        }

        /// <summary>
        /// Number of sends, shown after the slash in label_number. For example, 3 messages received
        /// and 5 sends display as "3/5".
        /// </summary>
        private int _SendCount = 0;
        private int SendCount
        {
            get { return _SendCount; }
            set
            {
                _SendCount = value;
                if (this != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        label_number.Text = _ReceiveCount.ToString() + "/" + _SendCount.ToString();

                    }));
                }
            }
        }

        private int _ReceiveNumber = 0;
        /// <summary>
        /// Total received bytes, shown as "RX:n". Each dequeued array adds its length.
        /// </summary>
        private int ReceiveNumber
        {
            get { return _ReceiveNumber; }
            set
            {
                _ReceiveNumber = value;
                if (this != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        label_receive.Text = "RX:" + _ReceiveNumber.ToString();

                    }));
                }
            }
        }

        private int _SendNumber = 0;
        private int SendNumber
        {
            get { return _SendNumber; }
            set
            {
                _SendNumber = value;
                if (this != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        label_send.Text = "TX:" + _SendNumber.ToString();

                    }));
                }
            }
        }

        /// <summary>
        /// Holds the loop interval in milliseconds. TimerOpen reads txt_send_time directly rather
        /// than this field.
        /// </summary>
        private int _LoopSendTime = 100;

        /// <summary>
        /// 循环发送的间隔时间
        /// </summary>
        public int LoopSendTime
        {
            get { return _LoopSendTime; }
            set
            {
                _LoopSendTime = value;
                if (this != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        // Runs on the UI thread. It replaces the value just assigned with whatever
                        // txt_send_time now parses to, so the field always ends up equal to the
                        // text box contents.
                        _LoopSendTime = int.Parse(txt_send_time.Text);
                    }));
                }
            }
        }

        #endregion

        #region 版本信息配置

        /// <summary>
        /// 版本修改记录
        /// </summary>
        public static StringBuilder VersionsModificationMessage = new StringBuilder();
        /// <summary>
        /// Static fields that VersionsInformationSetting overwrites on every call, before
        /// btn_version_Click passes them to VersionForm.
        /// </summary>
        public static string HistoricalVersion = "V0.0.0";
        public static string Software_name = "NetworkDebuggingAssistant";

        /// <summary>
        /// The language label names the form's language, and "English" here produces the English record.
        /// </summary>
        public void VersionsInformationSetting()
        {
            // The label text must equal "English" exactly. Any other text selects the Chinese
            // record, and the builder is recreated each time so records never pile up.
            if (lab_language_change.Text=="English")
            {
                HistoricalVersion = "V2.0.0";
                Software_name = "NetworkDebuggingAssistant";
                VersionsModificationMessage = new StringBuilder();
                VersionsModificationMessage.Append("===============================【 Version change record 】===============================\n");
                VersionsModificationMessage.Append("\ndate changed：2025-02-21 Current version：V2.0.0\n");
                VersionsModificationMessage.Append("0001.Modification program framework。\n");
                VersionsModificationMessage.Append("0002.Limit the number of programs open。\n");
            }
            else
            {
                HistoricalVersion = "V2.0.0";
                Software_name = "网咯调试助手";
                VersionsModificationMessage = new StringBuilder();
                VersionsModificationMessage.Append("====================================【 版本修改记录 】=====================================\n");
                VersionsModificationMessage.Append("\n修改日期：2025-02-21 当前版本：V2.0.0\n");
                VersionsModificationMessage.Append("0001.修改程序框架。\n");
                VersionsModificationMessage.Append("0002.限制程序多开。\n");

            }

        }

        #endregion

        #region 控制区域

        /// <summary>
        /// Updated when the protocol selection changes. SendData uses it to choose which link
        /// object receives the bytes.
        /// </summary>
        private string agreement_mode = "";//记录当前选择的协议类型


        /// <summary>
        /// Shared between ReceiveDataCallback, which enqueues, and ThreadReceiveData, which
        /// dequeues. Both wrap their access in lock on this queue. init replaces the instance
        /// before the thread starts.
        /// </summary>
        private Queue<byte[]> listDataRecv = new Queue<byte[]>();//消息队列
        /// <summary>
        /// Created in init and docked into gb_log. Every call on it is made on the UI thread,
        /// either directly or through Invoke.
        /// </summary>
        private UI.LogUI log;  //infoUI的日志显示窗口，用来显示调试信息

        #region 日志显示设置
        //定义接收设置标志位
        bool recv_charShow = false;
        /// <summary>
        /// The receive thread reads these flags without a lock. The CheckedChanged handlers rewrite
        /// them, so a change applies from the next dequeued message onward.
        /// </summary>
        bool recv_hexShow = false;
        bool recv_noshow = false;
        bool recv_lineFeed = false;
        bool recv_saveLog = false;

        #endregion

        #region 发送设置
        //定义发送设置标志
        bool send_charShow = false;
        /// <summary>
        /// Send flags. SendData reads them on each send: send_charShow picks text or hex encoding,
        /// seng_lineFeed appends a line end, and send_noshow suppresses the log entry.
        /// </summary>
        bool send_hexShow = false;
        bool send_noshow = false;
        bool seng_lineFeed = false;

        /// <summary>
        /// When true, btn_send_Click starts or stops the timer instead of sending once.
        /// </summary>
        bool send_loop = false;

        #endregion

        #region 快捷键的功能设置
        //启用按键监听


        /// <summary>
        /// 监听按键检测发送事件
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview (set in the constructor) lets the form see keys before the focused
            // control. Return therefore clicks btn_send even while typing in the multiline
            // txt_send.
            if (e.KeyCode == Keys.Return)
            {
                btn_send.PerformClick();
            }

        }


        #endregion

        #region 界面设置区域

        #region 窗体的头部布局设置

        //这段代码的主要作用是处理自定义边框窗体的交互行为，使得用户可以通过鼠标拖动来调整窗口的大小或移动窗口。
        //WndProc 方法和相关常量 是实现自定义边框窗体交互的核心代码，使得程序在没有系统自带标题栏的情况下，
        //仍然可以通过鼠标拖动窗口边缘进行大小调整或窗口拖动。

        #region 实现拖动窗体边框

        // 1. 定义常量，标识窗口的边缘位置
        const int HTLEFT = 10;       // 左边缘
        /// <summary>
        /// These values match the Win32 hit-test codes. Returning one from WM_NCHITTEST makes the
        /// system treat the pointer as over that border, so it resizes the window even though the
        /// form has no border.
        /// </summary>
        const int HTRIGHT = 11;      // 右边缘
        const int HTTOP = 12;        // 上边缘
        const int HTTOPLEFT = 13;    // 左上角
        const int HTTOPRIGHT = 14;   // 右上角
        const int HTBOTTOM = 15;     // 下边缘
        const int HTBOTTOMLEFT = 16;   // 左下角
        const int HTBOTTOMRIGHT = 17;  // 右下角

        /// <summary>
        /// 重载WndProc方法，用于拦截窗体消息
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // Exceptions from the message handling below are swallowed, so a fault while
                // handling one message does not end the message loop.
                switch (m.Msg)
                {
                    // WM_NCHITTEST：用于检测非客户端区域（如窗口边缘）的鼠标位置
                    case 0x0084: // 检测非客户端区域
                        // The default handler runs first. Its result stays in m.Result for points
                        // that none of the tests below claim.
                        base.WndProc(ref m); // 继续处理默认的消息

                        // 获取鼠标的坐标
                        var point = new Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                        // LParam holds screen X in its low 16 bits and Y in its high 16 bits. For
                        // example, 0x00C80064 gives X = 100 and Y = 200, which PointToClient then
                        // converts to form coordinates.
                        point = PointToClient(point); // 将屏幕坐标转换为窗体内部坐标

                        // 根据鼠标的位置，判断窗口的边缘或角落
                        if (point.X <= 5) // 左边缘
                        {
                            // 判断鼠标是否靠近窗口的顶部或底部边缘
                            if (point.Y <= 5) 
                                m.Result = (IntPtr)HTTOPLEFT; // 左上角
                            else if (point.Y >= ClientSize.Height - 5)
                                m.Result = (IntPtr)HTBOTTOMLEFT; // 左下角
                            else
                                m.Result = (IntPtr)HTLEFT; // 左边缘
                        }
                        else if (point.X >= ClientSize.Width - 5) // 右边缘
                        {
                            // 判断鼠标是否靠近窗口的顶部或底部边缘
                            if (point.Y <= 5)
                                m.Result = (IntPtr)HTTOPRIGHT; // 右上角
                            else if (point.Y >= ClientSize.Height - 5)
                                m.Result = (IntPtr)HTBOTTOMRIGHT; // 右下角
                            else
                                m.Result = (IntPtr)HTRIGHT; // 右边缘
                        }
                        else if (point.Y <= 5) // 上边缘
                        {
                            m.Result = (IntPtr)HTTOP; // 上边缘
                        }
                        else if (point.Y >= ClientSize.Height - 5) // 下边缘
                        {
                            m.Result = (IntPtr)HTBOTTOM; // 下边缘
                        }
                        // Corners are tested before plain edges. For example, on a 918 x 760
                        // client area, a point at (2, 757) returns HTBOTTOMLEFT, and a point at
                        // (400, 300) keeps the default result.
                        break;

                    // 3. 实现鼠标拖动窗体
                    case 0x0201: // WM_LBUTTONDOWN消息，表示左键按下
                        // A left press on the form's own surface is rewritten as a non-client
                        // press on the caption, so the system moves the window. Child controls get
                        // their own mouse messages, so pressing on them does not drag the form.
                        m.Msg = 0x00A1; // WM_NCLBUTTONDOWN消息，表示拖动窗体
                        m.LParam = IntPtr.Zero; // 传递参数为空
                        m.WParam = new IntPtr(2); // 2表示在标题栏拖动
                        base.WndProc(ref m); // 继续处理消息
                        break;

                    default:
                        // All other messages get the normal Form handling.
                        base.WndProc(ref m); // 默认消息处理
                        break;
                }
            }
            catch (Exception) // 捕获异常，防止崩溃
            {
                // 忽略异常，避免因错误影响程序运行
            }
        }
        #endregion

        /// <summary>
        /// 将协议类型下来框中的组件进行居中显示
        /// </summary>
        private void cbx_agreement_mode_DrawItem(object sender, DrawItemEventArgs e)
        {
            // 绘制背景
            e.DrawBackground();

            // 获取当前项的文本并调整为居中显示
            if (e.Index >= 0)
            {
                // Owner drawing (DrawMode.OwnerDrawFixed, set in the constructor) means each item
                // is painted here. A negative index, which occurs when nothing is selected, paints
                // only the background and focus rectangle.
                string itemText = cbx_agreement_mode.Items[e.Index].ToString();
                SizeF textSize = e.Graphics.MeasureString(itemText, e.Font);  // 获取字符串的大小

                // 计算X坐标，使文本居中
                float x = e.Bounds.Left + (e.Bounds.Width - textSize.Width) / 2;  // 水平居中
                // Centring example: a 171-pixel-wide item with text 71 pixels wide starts at
                // Bounds.Left + 50. Vertical centring uses the same formula on heights.
                float y = e.Bounds.Top + (e.Bounds.Height - textSize.Height) / 2;  // 垂直居中

                // 使用Graphics类绘制居中的文本
                e.Graphics.DrawString(itemText, e.Font, SystemBrushes.ControlText, x, y);
            }

            // 绘制焦点框
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// A new ToolTip is created on each mouse entry and shows the full path, which the narrow
        /// read-only box may cut off.
        /// </summary>
        private void txt_recv_path_MouseEnter(object sender, EventArgs e)
        {
            // 创建 ToolTip 对象
            ToolTip tooltip = new ToolTip();

            // 设置 Tooltip 内容和其他属性
            tooltip.AutoPopDelay = 10000;  // 自动消失时间为 10 秒
            tooltip.InitialDelay = 500;    // 鼠标悬停后延迟显示时间
            tooltip.ReshowDelay = 500;     // 鼠标离开再进入后延迟显示时间

            // 为文本框添加 Tooltip
            tooltip.SetToolTip(txt_recv_path, txt_recv_path.Text);
        }

        private void btn_topImage_MouseEnter(object sender, EventArgs e)
        {
            // The colour is the same dark blue as the form's background set in the designer.
            btn_topImage.BackColor = Color.FromArgb(0, 32, 96);
        }

        #endregion
        /// <summary>
        /// Sets up the log view, starts the receive thread, and copies the current check states
        /// into the flag fields. The flags need this copy because their handlers only run when a
        /// state changes.
        /// </summary>
        public void init()
        {
            txt_recv_path.Text= System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop) +"\\Log";
            log = new UI.LogUI();
            gb_log.Controls.Add(log);
            log.Dock = DockStyle.Fill;

            log.Show();
            //接收数据线程
            listDataRecv = new Queue<byte[]>();
            // The flag is set before Start, so the loop runs from the thread's first check.
            isRun = true;
            ReceiveDataThread = new Thread(ThreadReceiveData);
            // As a background thread it does not keep the process alive after the form closes.
            ReceiveDataThread.IsBackground = true;
            ReceiveDataThread.Start();


            //初始化界面值
            //日志显示设置
            recv_charShow =rb_recv_charShow.Checked;
            // Copies the designer defaults, where character mode is checked for both receive and
            // send.
            recv_hexShow = rb_recv_hexShow.Checked;
            recv_noshow = cb_recv_noshow.Checked;
            recv_lineFeed = cb_recv_lineFeed.Checked;
            recv_saveLog = cb_recv_saveLog.Checked;
            saveData_path = txt_recv_path.Text;

            send_charShow = rb_send_charShow.Checked;
            send_hexShow = rb_send_hexShow.Checked;
            send_noshow = cb_send_noshow.Checked;
            seng_lineFeed = cb_seng_lineFeed.Checked;

            send_loop = cbx_send_loop.Checked;

            // Picks the culture from the label text. MainForm_Load then applies its own choice
            // afterwards.
            if (lab_language_change.Text == "English")
            {
                SetLanguage("en-US");
            }
            else
            {
                SetLanguage("zh-CN");
            }

        }

        #endregion

        /// <summary>
        /// 连接
        /// </summary>
        private void btn_connect_Click(object sender, EventArgs e)
        {
            // Every exception in connect or disconnect is swallowed, leaving the buttons unchanged
            // if it happens before they are updated.
            try
            {
                //如果当前未开连接状态，则进行连接
                if (btn_connect.Text == "connect" || btn_connect.Text == "连接")
                {
                    // state stays false when a check fails, when the open call fails, or when the
                    // mode matches no case, and then the form stays in its unconnected layout.
                    bool state = false;
                    //检测输入的数据是否符合要求
                    switch (cbx_agreement_mode.Text)
                    {
                        //TCP客户端检测
                        case "TCP Client":
                            // The client needs both a valid IP and a non-empty port.
                            // TCPClientConnect checks the IP again and parses the port.
                            if (!ToolClass.IsIPAdress(cbx_ip.Text) || string.IsNullOrEmpty(txt_port.Text))
                            {
                                MessageBox.Show("The IP address format is incorrec,please enter again");
                                state = false;
                            }
                            else
                            {
                                state = TCPClientConnect();
                            }
                            break;
                        //TCP服务器检测
                        case "TCP Server":
                            // This branch continues when either test passes. TCPServerConnect then
                            // checks the IP itself and returns false on a bad format.
                            if (ToolClass.IsIPAdress(cbx_ip.Text) || !string.IsNullOrEmpty(txt_port.Text))
                            {
                                state = TCPServerConnect();
                            }
                            else
                            {
                                MessageBox.Show("The IP address format is incorrec,please enter again");
                                state = false;
                            }
                            break;
                        //串口检测
                        case "Serial Port":
                            // cbx_COM is empty when no serial port was found while filling the
                            // list.
                            if (string.IsNullOrEmpty(cbx_COM.Text))
                            {
                                MessageBox.Show("No port information was detected");
                                state = false;
                            }
                            else
                            {
                                state = SerialPortOpen();
                            }
                            break;
                        //UDP 端口检测
                        case "UDP":
                            // In UDP mode both boxes hold "ip:port" text. UDPConnect splits and
                            // checks each one with judgeIPAdressPort.
                            if (ToolClass.IsIPAdress(cbx_ip.Text) || !string.IsNullOrEmpty(txt_port.Text))
                            {
                                state = UDPConnect();
                            }
                            else
                            {
                                MessageBox.Show("The IP address format is incorrec,please enter again");
                                state = false;
                            }
                            break;

                        default:
                            break;
                    }

                    // On success the captions switch to "disconnect" or "断开连接". btn_send_Click and
                    // btn_Close_Click test for exactly those strings.
                    if (state == true)
                    {
                        btn_connect.Text = lab_language_change.Text == "English" ? "disconnect" : "断开连接";
                        btn_connect.BackColor = Color.Red;
                        btn_send.Enabled = true;
                        btn_send.BackColor=Color.FromArgb(0, 32, 96);
                        btn_setting_path.BackColor = Color.FromArgb(0, 32, 96);
                        gb_receive_content.Enabled = true;
                        gb_send_content.Enabled = true;
                        // Locking the protocol box while connected keeps its text equal to the
                        // open link's kind, which the disconnect switch below relies on.
                        cbx_agreement_mode.Enabled = false;
                        
                    }

                }
                //如果是已连接状态，则进行断开连接
                else
                {
                    //停止循环发送
                    if (loopSendTimer != null)
                    {
                        // Loop sending is stopped before the link closes, so no timer tick sends
                        // over a link that is closing.
                        TimerClose();
                    }
                    // The close method is chosen by the locked protocol box. Each close method
                    // tolerates a null link object.
                    switch (cbx_agreement_mode.Text)
                    {
                        //TCP客户端关闭
                        case "TCP Client":
                            TCPClientClose();
                            break;
                        //TCP服务器关闭
                        case "TCP Server":
                            TCPServerClose();
                            break;
                        //串口关闭
                        case "Serial Port":
                            SerialPortClose();
                            break;
                        //UDP关闭
                        case "UDP":
                            UDPClose();
                            break;
                          
                        default:
                            break;
                    }
                    //无论是发送成功还是失败都修改参数
                    btn_connect.Text = lab_language_change.Text == "English" ? "connect" : "连接";
                    btn_connect.BackColor = Color.FromArgb(0, 32, 96);
                    btn_send.Enabled = false;
                    btn_send.BackColor = Color.Gray;
                    btn_setting_path.BackColor = Color.Gray;
                    // The group boxes are disabled again, so their settings can only be changed
                    // while connected.
                    gb_receive_content.Enabled = false;
                    gb_send_content.Enabled = false;
                    cbx_agreement_mode.Enabled = true;

                }


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 发送按钮响应函数
        /// </summary>
        private void btn_send_Click(object sender, EventArgs e)
        {
            // Nothing happens if the send box is empty or no link is open.
            try
            {
                //检测发送组件是否为空
                if (!string.IsNullOrEmpty(txt_send.Text))
                {
                    //如果连接已成功建立，则开始进行正常发送（TCP服务器+客户端 ；UDP ； 串口）
                    if (btn_connect.Text == "disconnect" || btn_connect.Text == "断开连接")
                    {

                        //循环发送
                        if(send_loop==true)
                        {
                            //停止发送
                            if (btn_send.Text == "Stop sending" || btn_send.Text== "停止发送")
                            {
                                // The caption set by TimerOpen ("Stop sending" / "停止发送") marks a
                                // running loop, so a second click stops it.
                                TimerClose();
                            }
                            //循环发送
                            else
                            {
                                TimerOpen();
                            }
                        }
                        //发送一次数据
                        else
                        {
                            // A single send uses the current text. SendData's bool result is not
                            // used here because it shows its own messages.
                            SendData(txt_send.Text);
                        }


                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 清除数据接收区的信号响应函数
        /// </summary>
        private void btn_clear_log_Click(object sender, EventArgs e)
        {
            // Clears only the display. The counters are reset separately by btn_restoration_Click.
            log.Clear();
        }

        /// <summary>
        /// 设置数据保存路径的响应函数
        /// </summary>
        private void btn_setting_path_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog or getting an empty selection keeps the current path.
            var path = new FolderBrowserDialog
            {
                Description = "Please select a folder",
                ShowNewFolderButton = true // 是否允许创建新文件夹
            };

            // 显示文件夹选择窗口
            if (path.ShowDialog() == DialogResult.OK)
            {
                // 获取所选的文件夹路径
                if (!string.IsNullOrEmpty(path.SelectedPath))
                {
                    // Setting the text raises TextChanged, which updates saveData_path for the
                    // receive thread.
                    txt_recv_path.Text = path.SelectedPath;
                }
            }
        }

        /// <summary>
        /// 清除发送区按钮
        /// </summary>
        private void btn_clear_send_Click(object sender, EventArgs e)
        {
            // Clears only the send box. A running loop keeps its box disabled, so it cannot be
            // cleared mid-loop.
            txt_send.Clear();

        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            //提示框的显示内容
            string message = lab_language_change.Text == "English" ? "Are you sure you want to close the program ?" : "确定要关闭程序吗";
            string caption = lab_language_change.Text == "English" ? "Tips" : "提示";
            // A YesNo dialog whose texts follow the language label. Any answer other than Yes
            // leaves everything as it is.
            DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)//确定则关闭窗口
            {
                //结束接收数据的进程
                isRun = false;

                //关闭通信
                if (btn_connect.Text == "disconnect" || btn_connect.Text == "断开连接")
                {
                    // The link is closed only if the connect button shows a connected caption,
                    // using the same per-mode close methods as disconnect.
                    switch (cbx_agreement_mode.Text)
                    {
                        //TCP客户端关闭
                        case "TCP Client":
                            TCPClientClose();
                            break;
                        //TCP服务器关闭
                        case "TCP Server":
                            TCPServerClose();
                            break;
                        //串口关闭
                        case "Serial Port":
                            SerialPortClose();
                            break;
                        //UDP关闭
                        case "UDP":
                            UDPClose();
                            break;

                        default:
                            break;
                    }
                }
                //防止再次弹出提示框
                this.FormClosing -= new FormClosingEventHandler(this.MainForm_FormClosing);

                //关闭程序
                this.Close();


            }
        }

        /// <summary>
        /// 窗体关闭事件响应函数
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 与关闭按钮相同：先取消本次关闭，再由 btn_Close_Click 询问，选"是"则关闭通信并关闭窗体
            // Same as the close button: this close is cancelled and btn_Close_Click asks; "Yes"
            // closes the link and then the form, "No" keeps both.
            e.Cancel = true;
            // Every close request is cancelled first. BeginInvoke runs the confirmation after this
            // event returns. On Yes, btn_Close_Click unhooks this handler before calling Close, so
            // that second close is not cancelled.
            this.BeginInvoke(new Action(() => btn_Close_Click(sender, e)));
        }

        /// <summary>
        /// 最大化否则变为自定义大小
        /// </summary>
        private Rectangle originalBounds; // 用于存储未最大化时的窗口大小和位置
        /// <summary>
        /// Tracks this form's own maximize toggle. WindowState is not used, because the size is set
        /// directly from the working area.
        /// </summary>
        private bool isMaximized = false; // 标记当前是否为最大化

        /// <summary>
        /// 此按钮用于实现窗口的最大化和恢复功能，允许用户在最大化和原始大小之间切换窗口
        /// </summary>
        private void btn_Max_Click(object sender, EventArgs e)
        {
            // Toggles between the primary screen's working area and the bounds saved in
            // MainForm_Load.
            if (isMaximized)
            {
                //恢复到最初大小
                this.Bounds = originalBounds;
                isMaximized = false;
            }
            else
            {
                // 最大化窗口
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;

                // 设置窗口的大小和位置
                this.Bounds = new Rectangle(workingArea.X, workingArea.Y, workingArea.Width, workingArea.Height);

                isMaximized = true;
            }
        }


        #region 实现双击标题栏 边框 最大化

        //    ——以下过程均在窗体主程序中实现——
        /// <summary>
        /// 双击响应函数实现最大化、恢复
        /// </summary>
        private void MainForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Null arguments are fine because btn_Max_Click ignores them.
            btn_Max_Click(null, null);
        }


        #endregion

        /// <summary>
        /// 实现窗口的最小化
        /// </summary>
        private void btn_Min_Click(object sender, EventArgs e)
        {
            //自动把窗口最小化
            this.WindowState = FormWindowState.Minimized;

        }


        /// <summary>
        /// 弹出版本更新窗口
        /// </summary>
        private void btn_version_Click(object sender, EventArgs e)
        {
            // Rebuilds the static version texts in the current language before they are passed to
            // the dialog.
            VersionsInformationSetting();
            //调用弹窗界面，声明实例，并传递历史版本号和修改内容
            VersionForm version_dialog = new VersionForm(HistoricalVersion, VersionsModificationMessage.ToString(), Software_name);
            //设置弹窗显示在窗口中央
            version_dialog.StartPosition = FormStartPosition.CenterScreen;
            //弹窗界面
            version_dialog.ShowDialog();

        }

        /// <summary>
        /// 恢复接收计数和发送计数
        /// </summary>
        private void btn_restoration_Click(object sender, EventArgs e)
        {
            // Each assignment goes through its property setter, so both labels show zeros again
            // ("0/0", "RX:0", "TX:0").
            ReceiveCount = 0;
            ReceiveNumber = 0;
            SendCount = 0;
            SendNumber = 0;
        }




        /// <summary>
        /// 选择不同的协议模式执行不同的子程序运行流程
        ///     
        /// </summary>
        private void cbx_agreement_mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The switch only rebuilds the connection panel for the chosen kind. It opens
                // nothing.
                string selectedMode = cbx_agreement_mode.Text; // 获取当前选择的协议模式

                switch (selectedMode)
                {
                    //串口初始化配置
                    case "Serial Port":
                        #region 串口配置
                        //初始化串口
                        panel_serialPort.Visible = true;
                        panel_serialPort.Enabled = true;
                        panel_NET.Visible = false;
                        panel_NET.Enabled = false;

                        //清空原有的串口信息
                        cbx_COM.Items.Clear();

                        //重新获取电脑的串口信息（数组）
                        List<string> serialPortset = ToolClass.GetSerialPort();
                        // With no ports the list stays empty and no port is preselected, so
                        // connecting then shows "No port information was detected".
                        if (serialPortset.Count > 0)
                        {
                            for (int i = 0; i < serialPortset.Count; i++)
                            {
                                cbx_COM.Items.Add(serialPortset[i]);
                            }
                            // The first detected port becomes the default.
                            cbx_COM.Text = serialPortset[0];
                        }


                        //1，设置默认波特率 9600
                        cbx_baud.Text = "9600";
                        //2，串口数据位选择  8位
                        cbx_data_bit.Text = "8";
                        //3，奇偶校验位选择 无
                        cbx_parity.Text = "None";
                        //4，停止位设置为 1
                        cbx_stop_bit.Text = "1";
                        #endregion

                        break;

                    case "TCP Server":
                        #region TCP服务器的端口配置
                        //初始化IP
                        panel_serialPort.Visible = false;
                        panel_serialPort.Enabled = false;
                        panel_NET.Visible = true;
                        panel_NET.Enabled = true;

                        //清空原有配置的ip地址
                        cbx_ip.Items.Clear();

                        //设置为有下拉框的ComboBox，便于直接选择和手动输入
                        cbx_ip.DropDownStyle = ComboBoxStyle.DropDown;

                        //获取电脑所有用户网卡的IP，存储到本地的IP地址下拉列表框中
                        List<string> ip = ToolClass.getIPAddress();

                        //检测是否电脑网卡的数量大于零
                        if (ip.Count > 0)
                        {
                            //显示在下拉框中
                            foreach (var item in ip)
                            {
                                cbx_ip.Items.Add(item);
                            }
                        }

                        //添加本地回环地址并设置默认值
                        cbx_ip.Items.Add("127.0.0.1");
                        // Items[0] is the first local adapter address, or the loopback if no
                        // address was found, since the loopback is always added last.
                        cbx_ip.Text = cbx_ip.Items[0].ToString();
                        // TCP server and client both default to port 15000, with IP and port in
                        // separate boxes.
                        txt_port.Text = "15000";

                        //设置控制台界面的内容
                        cbx_ip.Font = new Font("Arial", 11);
                        txt_port.Font = new Font("Arial", 11);
                        lab_remote.Text = "port";
                        lab_local.Text = "IP";
                        #endregion

                        break;

                    case "TCP Client":
                        #region TCP客户端的配置
                        //初始化IP
                        panel_serialPort.Visible = false;
                        panel_serialPort.Enabled = false;
                        panel_NET.Visible = true;
                        panel_NET.Enabled = true;

                        //清空原有配置的ip地址
                        cbx_ip.Items.Clear();

                        //设置为有下拉框的ComboBox，便于直接选择和手动输入
                        cbx_ip.DropDownStyle = ComboBoxStyle.DropDown;

                        //获取电脑所有用户网卡的IP，存储到本地的IP地址下拉列表框中
                        List<string> ip1 = ToolClass.getIPAddress();

                        //检测是否电脑网卡的数量大于零
                        if (ip1.Count > 0)
                        {
                            //显示在下拉框中
                            foreach (var item in ip1)
                            {
                                cbx_ip.Items.Add(item);
                            }
                        }

                        //添加本地回环地址并设置默认值
                        cbx_ip.Items.Add("127.0.0.1");
                        // Same defaults as the server case: first adapter address or loopback,
                        // port 15000.
                        cbx_ip.Text = cbx_ip.Items[0].ToString();
                        txt_port.Text = "15000";

                        //设置控制台界面的内容
                        cbx_ip.Font = new Font("Arial", 11);
                        txt_port.Font = new Font("Arial", 11);
                        lab_remote.Text = "port";
                        lab_local.Text = "IP";
                        #endregion
                        break;

                    case "UDP":
                        #region UDP的配置
                        //初始化IP
                        panel_serialPort.Visible = false;
                        panel_serialPort.Enabled = false;
                        panel_NET.Visible = true;
                        panel_NET.Enabled = true;

                        //清空原有配置的ip地址
                        cbx_ip.Items.Clear();

                        //设置为有下拉框的ComboBox，便于直接选择和手动输入
                        cbx_ip.DropDownStyle = ComboBoxStyle.DropDown;

                        //获取电脑所有用户网卡的IP，存储到本地的IP地址下拉列表框中
                        List<string> ip2 = ToolClass.getIPAddress();

                        //检测是否电脑网卡的数量大于零
                        if (ip2.Count > 0)
                        {
                            // In UDP mode both boxes hold "ip:port". cbx_ip is the local endpoint
                            // and txt_port the remote one, as UDPConnect reads them.
                            cbx_ip.Text = ip2[0] + ":15000";
                            txt_port.Text = ip2[0] + ":15001";

                        }
                        //如果本机没有可用的IP，则设置默认值
                        else
                        {
                            // Without an adapter address, both ends use loopback-range addresses
                            // and distinct ports.
                            cbx_ip.Text ="127.0.0.1:15000";
                            txt_port.Text = "127.0.0.2:15001";

                        }
                        // The two labels are renamed because in UDP mode the boxes hold endpoints
                        // rather than an IP and a port.
                        lab_remote.Text = "remote";
                        lab_local.Text = "local";

                        //设置控制台界面的内容
                        cbx_ip.Font = new Font("Arial", 10);
                        txt_port.Font = new Font("Arial", 10);
                        #endregion
                        break;

                    default:
                        break;
                }
                //将改变前的值记录下来，避免串口接收数据的时候，改变通信类型导致异常
                agreement_mode = cbx_agreement_mode.Text;

            }
            catch (Exception)
            {
            }
        }

        #region 日志显示设置
        /// <summary>
        /// 接收响应函数
        /// </summary>
        private void rb_recv_charShow_CheckedChanged(object sender, EventArgs e)
        {
            // Each receive setting handler copies its control's state into the flag that
            // ThreadReceiveData reads.
            recv_charShow = rb_recv_charShow.Checked;
        }
        private void rb_recv_hexShow_CheckedChanged(object sender, EventArgs e)
        {
            recv_hexShow = rb_recv_hexShow.Checked;

        }
        private void cb_recv_noshow_CheckedChanged(object sender, EventArgs e)
        {
            recv_noshow = cb_recv_noshow.Checked;
        }
        private void cb_recv_lineFeed_CheckedChanged(object sender, EventArgs e)
        {
            recv_lineFeed = cb_recv_lineFeed.Checked;
        }
        private void cb_recv_saveLog_CheckedChanged(object sender, EventArgs e)
        {
            recv_saveLog = cb_recv_saveLog.Checked;
        }

        #endregion

        #region 日志发送设置
        /// <summary>
        /// 发送响应函数
        /// </summary>

        private void txt_recv_path_TextChanged(object sender, EventArgs e)
        {
            //每改变一次，自动记录一会数据
            saveData_path = txt_recv_path.Text;
        }

        /// <summary>
        /// Both radio handlers run when the selection moves. Each acts only when its own button
        /// becomes checked.
        /// </summary>
        private void rb_send_charShow_CheckedChanged(object sender, EventArgs e)
        {
            send_charShow = rb_send_charShow.Checked;

            // Going back to character mode converts the box only if its text is valid hex.
            // Otherwise the text is left as typed.
            if (rb_send_charShow.Checked && ToolClass.judgeHEX(txt_send.Text))
            {
                txt_send.Text = ToolClass.HEXTransToASCII(txt_send.Text);
            }

        }
        private void rb_send_hexShow_CheckedChanged(object sender, EventArgs e)
        {
            send_hexShow = rb_send_hexShow.Checked;

            if (rb_send_hexShow.Checked)
            {
                // Switching to hex rewrites the box as hex of its characters, so the data sent
                // stays the same.
                txt_send.Text = ToolClass.ASCIITransToHEX(txt_send.Text);
            }

        }
        private void cb_send_noshow_CheckedChanged(object sender, EventArgs e)
        {
            send_noshow = cb_send_noshow.Checked;
        }
        private void cb_seng_lineFeed_CheckedChanged(object sender, EventArgs e)
        {
            seng_lineFeed = cb_seng_lineFeed.Checked;
        }
        private void cbx_send_loop_CheckedChanged(object sender, EventArgs e)
        {
            send_loop = cbx_send_loop.Checked;
        }

        private void txt_send_time_TextChanged(object sender, EventArgs e)
        {
            int value;

            // 判断输入是否为整数
            if (!int.TryParse(txt_send_time.Text, out value) || value <= 0)
            {
                // Any text that is not a positive integer, including an empty box while editing,
                // shows this message.
                string chinese = "循环发送的时间间隔应为正整数，请重新输入";
                string english = "The interval for loop sending should be a positive integer, please re-enter";
                MessageBox.Show(lab_language_change.Text == "English" ?  english:chinese);

                //还原为默认的数值
                txt_send_time.Text = "100";
            }
            else
            {
                // A valid interval reaches the timer only through TimerOpen, so changing it takes
                // effect the next time looping starts.
                LoopSendTime = int.Parse(txt_send_time.Text);
            }

        }
        #endregion

        private void lab_language_change_Click(object sender, EventArgs e)
        {
            // Toggles the language based on the label's current text. After SetLanguage the
            // label's new text decides the next toggle and every other language test in this form.
            if(lab_language_change.Text=="English")
            {
                SetLanguage("zh-CN");
            }
            else
            {
                SetLanguage("en-US");
            }
        }




        #endregion


        /*------------用户自定义通信方法，不与界面相关----------------*/

        #region TCP客户端

        /// <summary>
        /// TCP客户端绑定通信模块中的方法
        /// 用户自定义格式——ip通过界面获取用户的输入值，如果符合要求则准备连接
        /// </summary>
        /// <returns> 连接成功 返回ture  连接失败 返回false<returns>
        private bool TCPClientConnect()
        {
            try
            {
                // Checked again here because this method does the work and also reports the bad
                // format in the current language.
                if (!ToolClass.IsIPAdress(cbx_ip.Text))
                {
                    string chinese= "IP地址格式错误。请重新输入";
                    string english = "The IP address format is incorrect.  Please enter a new one";
                    MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                    return false;
                }
                else
                {
                    // int.Parse throws on a non-numeric port. The catch below turns that into a
                    // false result.
                    client = new TCPClientClass();
                    client.IP = cbx_ip.Text;
                    client.Port = int.Parse(txt_port.Text);
                    // The handler is attached before Connect, then detached again when Connect
                    // fails.
                    client.ReceiveMsgChanged += ReceiveDataCallback;
                    if (client.Connect())
                    {
                        return true;
                    }
                    else
                    {
                        // Clearing the field leaves client null, the state TCPClientClose and
                        // SendData expect when there is no link.
                        client.ReceiveMsgChanged -= ReceiveDataCallback;
                        client = null;
                        return false;
                    }
                }


            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// TCP客户端关闭绑定的通信方法
        /// 用户自定义格式——可以选择其他的通信模块实现该界面的开关功能，这个模块功能仅仅用作示例
        /// </summary>
        /// <returns>连接成功 返回ture  连接失败 返回false<returns>
        private bool TCPClientClose()
        {
            try
            {
                if (client != null)
                {
                    // The link is closed first, then the handler detached. The field is cleared
                    // either way.
                    client.Close();
                    //存在监听情况下，去掉委托绑定
                    client.ReceiveMsgChanged -= ReceiveDataCallback;

                }
                client = null;

                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region TCP服务器

        /// <summary>
        /// TCP服务器打开绑定通信模块中的方法
        /// </summary>
        /// <returns> 连接成功 返回ture  连接失败 返回false<returns>
        private bool TCPServerConnect()
        {
            // result stays false on a bad IP, an unparsable port, a failed Connect, or any
            // exception.
            bool result = false;
            try
            {
                if (!ToolClass.IsIPAdress(cbx_ip.Text))
                {
                    string chinese = "IP地址格式错误。请重新输入";
                    string english = "The IP address format is incorrect.  Please enter a new one";
                    MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                    return false;
                }

                //创建实例
                tcpServer = new TCPServerClass();
                tcpServer.IP = cbx_ip.Text;
                tcpServer.Port = int.Parse(txt_port.Text);
                // Same subscribe-then-connect order as the client, with the handler removed on
                // failure.
                tcpServer.ReceiveMsgChanged += ReceiveDataCallback;
                if (tcpServer.Connect())
                {
                    result = true;
                }
                else
                {
                    tcpServer.ReceiveMsgChanged -= ReceiveDataCallback;
                    tcpServer = null;
                    result = false;
                }

            }
            catch (Exception)
            {
                result = false;
            }

            return result;

        }

        /// <summary>
        /// TCP服务器关闭绑定的通信方法
        /// </summary>
        private void TCPServerClose()
        {
            // Safe to call when no server exists, and it leaves tcpServer null in every case.
            if (tcpServer != null)
            {
                tcpServer.Close();
                tcpServer.ReceiveMsgChanged -= ReceiveDataCallback;

            }
            tcpServer = null;

        }

        #endregion

        #region 串口

        /// <summary>
        /// 串口打开的方法
        /// </summary>
        /// <returns>连接成功 返回ture  连接失败 返回false<returns>
        private bool SerialPortOpen()
        {
            bool result = false;
            try
            {
                // An existing instance is reused and given the current settings from the serial
                // panel.
                if (serialPort == null)
                {
                    serialPort = new SerialPortClass();
                }
                serialPort.COM = cbx_COM.Text;
                serialPort.BaudRate = int.Parse(cbx_baud.Text);
                serialPort.DataBits = int.Parse(cbx_data_bit.Text);
                serialPort.Parity = cbx_parity.Text;
                serialPort.StopBits = cbx_stop_bit.Text;
                // The handler is added on every open. The close and failure paths each remove it
                // once.
                serialPort.ReceiveMsgChanged += ReceiveDataCallback;

                if (serialPort.Open())
                {
                    result = true;
                }
                else
                {
                    serialPort.ReceiveMsgChanged -= ReceiveDataCallback;
                    string chinese = "该串口不存在或被其他应用程序占用";
                    string english = "The serial port does not exist or is occupied by another application";
                    MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                    // Only this failure path shows a message. Parse errors end in the catch with
                    // no message.
                    serialPort = null;
                    result = false;
                }


            }
            catch (Exception)
            {
                result = false;

            }

            return result;

        }

        /// <summary>
        /// 串口关闭的方法
        /// </summary>
        /// <returns>连接成功 返回ture  连接失败 返回false<returns>
        private bool SerialPortClose()
        {
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.ReceiveMsgChanged -= ReceiveDataCallback;

            }
            // The field is cleared whether or not a port was open, and the method always returns
            // true.
            serialPort = null;
            return true;
        }

        #endregion

        #region UDP

        /// <summary>
        /// UDP端口打开的方法
        /// </summary>
        /// <returns>连接成功 返回ture  连接失败 返回false<returns>
        private bool UDPConnect()
        {
            bool result = false;
            try
            {
                UDP = new UDPClass();
                // judgeIPAdressPort splits "ip:port" text. Its outputs are not used further,
                // because the full strings are handed to UDPClass below.
                if (!UDP.judgeIPAdressPort(cbx_ip.Text, out string localIP, out int localPort))
                {
                    string chinese = "本端IP地址格式错误。参考格式为127.0.0.1:15000";
                    string english = "The local IP address format is incorrect. Use the following format: 127.0.0.1:15000";
                    MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                    return false;
                }
                if (!UDP.judgeIPAdressPort(txt_port.Text, out string remoteIP, out int remotePort))
                {
                    string chinese = "远端IP地址格式错误。参考格式为127.0.0.1:15000";
                    string english = "The Remote IP address format is incorrect. Use the following format: 127.0.0.1:15000";
                    MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                    return false;
                }
                // txt_port holds the remote endpoint and cbx_ip the local one, both as full
                // "ip:port" text.
                UDP.IP_Remote = txt_port.Text;
                UDP.IP_Host = cbx_ip.Text;

                // UDP receive goes through UDPRcvMsgChanged into the same queue as the other
                // links.
                UDP.UDPRcvMsgChanged += ReceiveDataCallback;

                if (UDP.Connect())
                {
                    result = true;
                }
                else
                {
                    UDP.UDPRcvMsgChanged -= ReceiveDataCallback;
                    UDP = null;
                    result = false;
                }


            }
            catch (Exception)
            {
                result = false;

            }

            return result;

        }

        /// <summary>
        /// UDP端口关闭的方法
        /// </summary>
        /// <returns>连接成功 返回ture  连接失败 返回false<returns>
        private bool UDPClose()
        {
            // Tolerates a missing link and always clears the field.
            if (UDP != null)
            {
                UDP.Close();
                UDP.UDPRcvMsgChanged -= ReceiveDataCallback;
            }
            UDP = null;
            return true;
        }
        #endregion

        /// <summary>
        /// 循环发送开启计时器
        /// </summary>
        public void TimerOpen()
        {
            try
            {
                // This caption is what btn_send_Click tests to detect a running loop.
                btn_send.Text = lab_language_change.Text == "English" ? "Stop sending" : "停止发送";

                // The send text, loop box and send settings are locked while looping, so every
                // tick sends the same text with the same encoding.
                txt_send.Enabled = false;
                cbx_send_loop.Enabled = false;
                gb_send_content.Enabled = false;

                // The interval is in milliseconds, so the default of 100 sends about ten times a
                // second. System.Timers.Timer needs a value greater than zero, and Elapsed is
                // raised on the UI thread through the form, as it reads and changes controls.
                loopSendTimer = new Timer(int.Parse(txt_send_time.Text));
                loopSendTimer.SynchronizingObject = this;
                loopSendTimer.Enabled = true;//打开定时器
                // Each Elapsed runs TimerElapsed on the UI thread because of SynchronizingObject.
                loopSendTimer.Elapsed += TimerElapsed;//指定时间执行事件

                //开始启动计时器
                loopSendTimer.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///关闭循环计时器
        /// </summary>
        public void TimerClose()
        {
            try
            {
                // Restores the send caption and re-enables the controls TimerOpen locked.
                btn_send.Text = lab_language_change.Text == "English" ? "send" : "发送";

                txt_send.Enabled = true;
                cbx_send_loop.Enabled = true;
                gb_send_content.Enabled = true;
                //结束计时器
                loopSendTimer.Enabled = false;
                // The handler is removed before stopping, so a tick already queued does not call
                // back into a null timer.
                loopSendTimer.Elapsed -= TimerElapsed;//指定时间执行事件
                loopSendTimer.Stop();
                // A null timer is what btn_connect_Click checks to decide whether a loop is
                // running.
                loopSendTimer = null;


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 发送数据成功判定标志位
        /// </summary>
        private bool SendData(string msg)
        {
            // Encodes the text by the current send mode, sends it over the active link, logs it
            // unless suppressed, and updates the counters. On a failure it shows the error and
            // returns false, which TimerElapsed uses to stop looping.
            byte[] bytes_send;
            try
            {
                // Character mode sends UTF-8. Hex mode parses the text as hex bytes.
                if (send_charShow)
                {
                    if (seng_lineFeed)
                    {
                        // For example, "hi" becomes "hi\r\n", which is 4 UTF-8 bytes.
                        msg += "\r\n";
                    }
                    bytes_send = Encoding.UTF8.GetBytes(msg);

                }

                else
                {
                    // Text that is not hex stops the send before anything reaches the link.
                    if (!ToolClass.judgeHEX(msg))
                    {
                        string chinese = "发送的数据不是HEX格式";
                        string english = "The data sent is not in HEX format";
                        MessageBox.Show(lab_language_change.Text == "English" ? english : chinese);
                        return false;
                    }
                    if (seng_lineFeed)
                    {
                        // The line end is appended as hex text, so "48 69" becomes "48 69 0D 0A"
                        // before conversion.
                        msg += " 0D 0A";
                    }
                    bytes_send = ToolClass.HexStringToByteArray(msg);
                }

                // The switch uses the stored protocol text, which stays fixed while connected
                // because the protocol box is disabled.
                switch (agreement_mode)
                {
                    //TCP客户端发送
                    case "TCP Client":
                        // The client case checks IsConnect on the client, while the other cases
                        // check their field for null.
                        if (client.IsConnect)
                        {
                            client.sendMsg(bytes_send);
                            if (!send_noshow)
                            {
                                // Log output is marshalled to the UI thread with Invoke.
                                this.Invoke(new Action(() =>
                                {
                                    log.showSendMsg(msg);
                                }));
                            }
                        }
                        break;

                    case "TCP Server":
                        // The log shows the text as entered, with any added line end, not the
                        // encoded bytes.
                        if (tcpServer != null)
                        {
                            tcpServer.sendMsg(bytes_send);
                            if (!send_noshow)
                            {
                                this.Invoke(new Action(() =>
                                {
                                    log.showSendMsg(msg);
                                }));
                            }
                        }
                        break;
                    case "Serial Port":
                        if (serialPort != null)
                        {
                            // The serial class takes a string, so the encoded bytes are decoded
                            // one char per byte (Latin-1), which the port encodes back unchanged.
                            serialPort.SendCMD(Encoding.GetEncoding(28591).GetString(bytes_send));
                            if (!send_noshow)
                            {
                                this.Invoke(new Action(() =>
                                {
                                    log.showSendMsg(msg);
                                }));
                            }
                        }
                        break;
                    case "UDP":

                        if (UDP != null)
                        {
                            // The remote endpoint reported by sendMsg is not used here.
                            UDP.sendMsg(bytes_send, out string remoteEndPoint);
                            if (!send_noshow)
                            {
                                this.Invoke(new Action(() =>
                                {
                                    log.showSendMsg(msg);
                                }));
                            }
                        }
                        break;

                }
                // Each call adds one to the send count and the encoded length to the byte total.
                // For example, "hi" with a line end adds 1 and 4.
                this.SendCount++;
                this.SendNumber=this.SendNumber+ bytes_send.Length;


                return true;

            }
            catch (Exception ex)
            {
                // The exception message is shown as is, in any language.
                MessageBox.Show(ex.Message);
                return false;

            }

        }

        /// <summary>
        /// 循环发送主体函数
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {

            try
            {
                // Reads the text box on each tick. The box is disabled while looping, so its
                // content is fixed.
                bool state = SendData(txt_send.Text);
                if (!state)
                {
                    // A failed send, such as non-hex text in hex mode, ends the loop after its
                    // message has been shown.
                    TimerClose();
                }

            }
            catch (Exception)
            {
            }
        }

        #region 接收消息响应函数

        /// <summary>
        /// 接收数据回调方法
        /// </summary>
        public void ReceiveDataCallback(byte[] msg)
        {
            try
            {
                // Only queues the array, so the link's receive path returns at once. Formatting
                // and display happen on ThreadReceiveData.
                lock (listDataRecv) listDataRecv.Enqueue(msg);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 将接收到的数据，显示到显示框
        /// </summary>
        public void ThreadReceiveData()
        {
            //标志位来控制线程的运行
            while (isRun)
            {
                try
                {
                    // Each pass takes every queued message and then sleeps 20 ms, so the display
                    // keeps up with a fast sender.
                    while (listDataRecv.Count > 0)
                    {
                        // Every queued message is handled in turn. An empty queue falls through to
                        // the 20 ms sleep.
                        string str_recvData="";
                        byte[] queueData;
                        // Only the dequeue is locked. Formatting, saving and display run outside
                        // the lock, so callbacks can keep queuing.
                        lock (listDataRecv) queueData = listDataRecv.Dequeue();
                        // Hex wins when both flags are set. For example, bytes 0x48 0x69 become
                        // "48 69", and with neither flag set the text stays empty.
                        if (recv_hexShow)
                        {
                            str_recvData = BitConverter.ToString(queueData).Replace("-", " ");
                        }
                        else if (recv_charShow)
                        {
                            // Character mode decodes as UTF-8, so bytes that are not valid UTF-8
                            // show as replacement characters.
                            str_recvData = Encoding.UTF8.GetString(queueData);
                        }
                        
                        //数据结尾是否自动换行
                        if (recv_lineFeed)
                        {
                            // The line end is added before saving, so the saved text matches what
                            // is displayed.
                            str_recvData = str_recvData + "\r\n";
                        }

                        //保存数据到本地
                        if (recv_saveLog)
                        {
                          // The save happens even when display is turned off, and it uses the path
                          // current at the moment of saving.
                          FileManage.SaveLog(saveData_path, str_recvData);
                        }

                        //判断是否要在窗口进行显示
                        if (!recv_noshow)
                        {
                            // Invoke blocks this thread until the log has been updated, so display
                            // keeps the receive order.
                            this.Invoke(new Action(() =>
                            {
                                log.showRecvMsg(str_recvData);
                            }));

                        }

                        //计数器实现
                        this.ReceiveCount++;
                        // Each message adds one to the count and its length to the byte total, for
                        // example 1 and 2 for "48 69".
                        this.ReceiveNumber = this.ReceiveNumber + queueData.Length;

                    }

                    //让当前线程休眠，给释放出CPU时间给其他线程
                    Thread.Sleep(20);

                }
                catch (Exception)
                {

                }
            }

        }

        #endregion


        #region 中英文选择

        /// <summary>
        /// Created anew by each SetLanguage call and used by UpdateControlText for lookups.
        /// </summary>
        ResourceManager resourceManager;
        /// <summary>
        /// Always replaced by the constructor argument before MainForm_Load reads it.
        /// </summary>
        private string startLanguage = "English";

        /// <summary>
        /// 中英文切换功能
        /// </summary>
        private void SetLanguage(string cultureCode)
        {
            // 加载资源文件
            resourceManager = new ResourceManager("X_SerialPort_NET.Properties.Resources", typeof(MainForm).Assembly);
            // GetString without a culture argument uses CurrentUICulture. The culture is therefore
            // set on the UI thread before the controls are updated.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureCode);

            // 更新界面文本
            UpdateControlsText();
        }

        /// <summary>
        /// 清空界面原有的数据，加载新的文件
        /// </summary>
        private void UpdateControlsText()
        {
            // Starts from the form's top-level controls. UpdateControlText goes down from each
            // one.
            foreach (Control control in this.Controls)
            {
                UpdateControlText(control);
            }
        }

        //根据文件的内容显示中英文
        private void UpdateControlText(Control control)
        {
            // Set the text of each control based on the resource string
            string resourceString = resourceManager.GetString(control.Name);
            // A control whose name has no resource string, or an empty one, keeps its current
            // text.
            if (!string.IsNullOrEmpty(resourceString))
            {
                control.Text = resourceString;
            }

            // Handle child controls as well
            foreach (Control childControl in control.Controls)
            {
                // Recursion covers every nested control, such as those inside panel1, the group
                // boxes and the table layout.
                UpdateControlText(childControl);
            }
        }

        #endregion


    }
}
