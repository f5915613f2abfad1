using System.Windows.Forms;

namespace X_SerialPort_NET.UI
{
    /// <summary>
    /// 版本信息弹窗：显示软件名称、当前版本和版本修改记录
    /// The version dialog: shows the software name, the version and its change record.
    /// </summary>
    public partial class VersionForm : Form
    {
        public VersionForm(string version, string message, string softwareName)
        {
            InitializeComponent();

            this.Text = softwareName;
            lab_software_name.Text = softwareName;
            lab_version.Text = version;
            // 修改记录以 "\n" 分行，文本框需要 "\r\n"
            // The record is split by "\n"; the text box breaks lines on "\r\n".
            txt_message.Text = message.Replace("\n", "\r\n");
        }
    }
}
