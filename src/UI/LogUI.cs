using System.Drawing;
using System.Windows.Forms;

namespace X_SerialPort_NET.UI
{
    /// <summary>
    /// 日志显示窗口：按到达顺序追加收发的数据，接收和发送用不同颜色区分
    /// The log view: appends each text as it comes, received and sent text told apart by colour.
    /// </summary>
    public partial class LogUI : UserControl
    {
        public LogUI()
        {
            InitializeComponent();
        }

        #region 显示数据

        /// <summary>
        /// 显示接收到的数据
        /// </summary>
        public void showRecvMsg(string msg)
        {
            AppendMsg(msg, Color.Black);
        }

        /// <summary>
        /// 显示发送的数据
        /// </summary>
        public void showSendMsg(string msg)
        {
            AppendMsg(msg, Color.Blue);
        }

        /// <summary>
        /// 清空日志
        /// </summary>
        public void Clear()
        {
            rtb_log.Clear();
        }

        /// <summary>
        /// 以指定颜色追加文本，不自行添加换行（换行由"自动换行"选项决定）
        /// No line break is added here: the "Auto wrap" options decide where lines end.
        /// </summary>
        private void AppendMsg(string msg, Color color)
        {
            rtb_log.SelectionStart = rtb_log.TextLength;
            rtb_log.SelectionLength = 0;
            rtb_log.SelectionColor = color;
            rtb_log.AppendText(msg);
            rtb_log.ScrollToCaret();
        }

        #endregion
    }
}
