using System.Windows.Forms;

namespace X_SerialPort_NET
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lab_counter = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_clear_log = new System.Windows.Forms.Button();
            this.btn_clear_send = new System.Windows.Forms.Button();
            this.label_send = new System.Windows.Forms.Label();
            this.label_receive = new System.Windows.Forms.Label();
            this.label_number = new System.Windows.Forms.Label();
            this.btn_restoration = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_send_content = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txt_send_time = new System.Windows.Forms.TextBox();
            this.cbx_send_loop = new System.Windows.Forms.CheckBox();
            this.cb_seng_lineFeed = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_send_noshow = new System.Windows.Forms.CheckBox();
            this.rb_send_hexShow = new System.Windows.Forms.RadioButton();
            this.rb_send_charShow = new System.Windows.Forms.RadioButton();
            this.gb_receive_content = new System.Windows.Forms.GroupBox();
            this.btn_setting_path = new System.Windows.Forms.Button();
            this.txt_recv_path = new System.Windows.Forms.TextBox();
            this.cb_recv_saveLog = new System.Windows.Forms.CheckBox();
            this.cb_recv_lineFeed = new System.Windows.Forms.CheckBox();
            this.cb_recv_noshow = new System.Windows.Forms.CheckBox();
            this.rb_recv_hexShow = new System.Windows.Forms.RadioButton();
            this.rb_recv_charShow = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_connect = new System.Windows.Forms.Button();
            this.cbx_agreement_mode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel_NET = new System.Windows.Forms.Panel();
            this.lab_remote = new System.Windows.Forms.Label();
            this.txt_port = new System.Windows.Forms.TextBox();
            this.cbx_ip = new System.Windows.Forms.ComboBox();
            this.lab_local = new System.Windows.Forms.Label();
            this.panel_serialPort = new System.Windows.Forms.Panel();
            this.cbx_stop_bit = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbx_data_bit = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbx_parity = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbx_baud = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbx_COM = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_send = new System.Windows.Forms.Button();
            this.txt_send = new System.Windows.Forms.TextBox();
            this.gb_log = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_topImage = new System.Windows.Forms.Button();
            this.btn_version = new System.Windows.Forms.Button();
            this.btn_Min = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Max = new System.Windows.Forms.Button();
            this.lab_language_change = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_send_content.SuspendLayout();
            this.gb_receive_content.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel_NET.SuspendLayout();
            this.panel_serialPort.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lab_counter);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.btn_clear_log);
            this.panel1.Controls.Add(this.btn_clear_send);
            this.panel1.Controls.Add(this.label_send);
            this.panel1.Controls.Add(this.label_receive);
            this.panel1.Controls.Add(this.label_number);
            this.panel1.Controls.Add(this.btn_restoration);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.btn_send);
            this.panel1.Controls.Add(this.txt_send);
            this.panel1.Controls.Add(this.gb_log);
            this.panel1.Location = new System.Drawing.Point(2, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(914, 726);
            this.panel1.TabIndex = 0;
            // 
            // lab_counter
            // 
            this.lab_counter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab_counter.AutoSize = true;
            this.lab_counter.Font = new System.Drawing.Font("宋体", 10F);
            this.lab_counter.Location = new System.Drawing.Point(195, 699);
            this.lab_counter.Name = "lab_counter";
            this.lab_counter.Size = new System.Drawing.Size(56, 14);
            this.lab_counter.TabIndex = 477;
            this.lab_counter.Text = "counter";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 10F);
            this.label5.Location = new System.Drawing.Point(195, 593);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 14);
            this.label5.TabIndex = 476;
            this.label5.Text = "Data transmission";
            // 
            // btn_clear_log
            // 
            this.btn_clear_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_clear_log.BackColor = System.Drawing.Color.Transparent;
            this.btn_clear_log.FlatAppearance.BorderSize = 0;
            this.btn_clear_log.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_clear_log.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.btn_clear_log.Image = global::X_SerialPort_NET.Properties.Resources.双上箭头_01;
            this.btn_clear_log.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_clear_log.Location = new System.Drawing.Point(778, 580);
            this.btn_clear_log.Name = "btn_clear_log";
            this.btn_clear_log.Size = new System.Drawing.Size(131, 24);
            this.btn_clear_log.TabIndex = 475;
            this.btn_clear_log.Text = "clear log";
            this.btn_clear_log.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_clear_log.UseVisualStyleBackColor = false;
            this.btn_clear_log.Click += new System.EventHandler(this.btn_clear_log_Click);
            // 
            // btn_clear_send
            // 
            this.btn_clear_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_clear_send.BackColor = System.Drawing.Color.Transparent;
            this.btn_clear_send.FlatAppearance.BorderSize = 0;
            this.btn_clear_send.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_clear_send.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.btn_clear_send.Image = global::X_SerialPort_NET.Properties.Resources.双下箭头_01;
            this.btn_clear_send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_clear_send.Location = new System.Drawing.Point(642, 580);
            this.btn_clear_send.Name = "btn_clear_send";
            this.btn_clear_send.Size = new System.Drawing.Size(132, 24);
            this.btn_clear_send.TabIndex = 474;
            this.btn_clear_send.Text = "clear send";
            this.btn_clear_send.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_clear_send.UseVisualStyleBackColor = false;
            this.btn_clear_send.Click += new System.EventHandler(this.btn_clear_send_Click);
            // 
            // label_send
            // 
            this.label_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_send.AutoSize = true;
            this.label_send.Font = new System.Drawing.Font("宋体", 10F);
            this.label_send.Location = new System.Drawing.Point(633, 702);
            this.label_send.Name = "label_send";
            this.label_send.Size = new System.Drawing.Size(35, 14);
            this.label_send.TabIndex = 472;
            this.label_send.Text = "TX:0";
            // 
            // label_receive
            // 
            this.label_receive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_receive.AutoSize = true;
            this.label_receive.Font = new System.Drawing.Font("宋体", 10F);
            this.label_receive.Location = new System.Drawing.Point(494, 702);
            this.label_receive.Name = "label_receive";
            this.label_receive.Size = new System.Drawing.Size(35, 14);
            this.label_receive.TabIndex = 473;
            this.label_receive.Text = "RX:0";
            // 
            // label_number
            // 
            this.label_number.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_number.AutoSize = true;
            this.label_number.Font = new System.Drawing.Font("宋体", 10F);
            this.label_number.Location = new System.Drawing.Point(348, 702);
            this.label_number.Name = "label_number";
            this.label_number.Size = new System.Drawing.Size(28, 14);
            this.label_number.TabIndex = 471;
            this.label_number.Text = "0/0";
            // 
            // btn_restoration
            // 
            this.btn_restoration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_restoration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(96)))));
            this.btn_restoration.FlatAppearance.BorderSize = 0;
            this.btn_restoration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_restoration.Font = new System.Drawing.Font("宋体", 10F);
            this.btn_restoration.ForeColor = System.Drawing.Color.White;
            this.btn_restoration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_restoration.Location = new System.Drawing.Point(795, 699);
            this.btn_restoration.Name = "btn_restoration";
            this.btn_restoration.Size = new System.Drawing.Size(116, 24);
            this.btn_restoration.TabIndex = 470;
            this.btn_restoration.Text = "Reset counter";
            this.btn_restoration.UseVisualStyleBackColor = false;
            this.btn_restoration.Click += new System.EventHandler(this.btn_restoration_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.gb_send_content, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gb_receive_content, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.32383F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.67617F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 238F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(189, 724);
            this.tableLayoutPanel1.TabIndex = 470;
            // 
            // gb_send_content
            // 
            this.gb_send_content.Controls.Add(this.label14);
            this.gb_send_content.Controls.Add(this.txt_send_time);
            this.gb_send_content.Controls.Add(this.cbx_send_loop);
            this.gb_send_content.Controls.Add(this.cb_seng_lineFeed);
            this.gb_send_content.Controls.Add(this.label1);
            this.gb_send_content.Controls.Add(this.cb_send_noshow);
            this.gb_send_content.Controls.Add(this.rb_send_hexShow);
            this.gb_send_content.Controls.Add(this.rb_send_charShow);
            this.gb_send_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_send_content.Enabled = false;
            this.gb_send_content.Font = new System.Drawing.Font("宋体", 11F);
            this.gb_send_content.Location = new System.Drawing.Point(3, 488);
            this.gb_send_content.Name = "gb_send_content";
            this.gb_send_content.Size = new System.Drawing.Size(183, 233);
            this.gb_send_content.TabIndex = 2;
            this.gb_send_content.TabStop = false;
            this.gb_send_content.Text = "send setting";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("宋体", 10F);
            this.label14.Location = new System.Drawing.Point(161, 169);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(21, 14);
            this.label14.TabIndex = 472;
            this.label14.Text = "ms";
            // 
            // txt_send_time
            // 
            this.txt_send_time.Location = new System.Drawing.Point(56, 164);
            this.txt_send_time.Name = "txt_send_time";
            this.txt_send_time.Size = new System.Drawing.Size(99, 24);
            this.txt_send_time.TabIndex = 77;
            this.txt_send_time.Text = "100";
            this.txt_send_time.TextChanged += new System.EventHandler(this.txt_send_time_TextChanged);
            // 
            // cbx_send_loop
            // 
            this.cbx_send_loop.AutoSize = true;
            this.cbx_send_loop.Location = new System.Drawing.Point(11, 139);
            this.cbx_send_loop.Name = "cbx_send_loop";
            this.cbx_send_loop.Size = new System.Drawing.Size(98, 19);
            this.cbx_send_loop.TabIndex = 76;
            this.cbx_send_loop.Text = "Loop send";
            this.cbx_send_loop.UseVisualStyleBackColor = true;
            this.cbx_send_loop.CheckedChanged += new System.EventHandler(this.cbx_send_loop_CheckedChanged);
            // 
            // cb_seng_lineFeed
            // 
            this.cb_seng_lineFeed.AutoSize = true;
            this.cb_seng_lineFeed.Location = new System.Drawing.Point(11, 100);
            this.cb_seng_lineFeed.Name = "cb_seng_lineFeed";
            this.cb_seng_lineFeed.Size = new System.Drawing.Size(98, 19);
            this.cb_seng_lineFeed.TabIndex = 75;
            this.cb_seng_lineFeed.Text = "Auto wrap";
            this.cb_seng_lineFeed.UseVisualStyleBackColor = true;
            this.cb_seng_lineFeed.CheckedChanged += new System.EventHandler(this.cb_seng_lineFeed_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10F);
            this.label1.Location = new System.Drawing.Point(8, 169);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 14);
            this.label1.TabIndex = 472;
            this.label1.Text = "delay";
            // 
            // cb_send_noshow
            // 
            this.cb_send_noshow.AutoSize = true;
            this.cb_send_noshow.Location = new System.Drawing.Point(11, 62);
            this.cb_send_noshow.Name = "cb_send_noshow";
            this.cb_send_noshow.Size = new System.Drawing.Size(170, 19);
            this.cb_send_noshow.TabIndex = 74;
            this.cb_send_noshow.Text = "Data not displayed";
            this.cb_send_noshow.UseVisualStyleBackColor = true;
            this.cb_send_noshow.CheckedChanged += new System.EventHandler(this.cb_send_noshow_CheckedChanged);
            // 
            // rb_send_hexShow
            // 
            this.rb_send_hexShow.AutoSize = true;
            this.rb_send_hexShow.Location = new System.Drawing.Point(106, 23);
            this.rb_send_hexShow.Name = "rb_send_hexShow";
            this.rb_send_hexShow.Size = new System.Drawing.Size(49, 19);
            this.rb_send_hexShow.TabIndex = 73;
            this.rb_send_hexShow.TabStop = true;
            this.rb_send_hexShow.Text = "HEX";
            this.rb_send_hexShow.UseVisualStyleBackColor = true;
            this.rb_send_hexShow.CheckedChanged += new System.EventHandler(this.rb_send_hexShow_CheckedChanged);
            // 
            // rb_send_charShow
            // 
            this.rb_send_charShow.AutoSize = true;
            this.rb_send_charShow.Checked = true;
            this.rb_send_charShow.Location = new System.Drawing.Point(11, 23);
            this.rb_send_charShow.Name = "rb_send_charShow";
            this.rb_send_charShow.Size = new System.Drawing.Size(65, 19);
            this.rb_send_charShow.TabIndex = 72;
            this.rb_send_charShow.TabStop = true;
            this.rb_send_charShow.Text = "ASCII";
            this.rb_send_charShow.UseVisualStyleBackColor = true;
            this.rb_send_charShow.CheckedChanged += new System.EventHandler(this.rb_send_charShow_CheckedChanged);
            // 
            // gb_receive_content
            // 
            this.gb_receive_content.Controls.Add(this.btn_setting_path);
            this.gb_receive_content.Controls.Add(this.txt_recv_path);
            this.gb_receive_content.Controls.Add(this.cb_recv_saveLog);
            this.gb_receive_content.Controls.Add(this.cb_recv_lineFeed);
            this.gb_receive_content.Controls.Add(this.cb_recv_noshow);
            this.gb_receive_content.Controls.Add(this.rb_recv_hexShow);
            this.gb_receive_content.Controls.Add(this.rb_recv_charShow);
            this.gb_receive_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_receive_content.Enabled = false;
            this.gb_receive_content.Font = new System.Drawing.Font("宋体", 11F);
            this.gb_receive_content.Location = new System.Drawing.Point(3, 252);
            this.gb_receive_content.Name = "gb_receive_content";
            this.gb_receive_content.Size = new System.Drawing.Size(183, 230);
            this.gb_receive_content.TabIndex = 1;
            this.gb_receive_content.TabStop = false;
            this.gb_receive_content.Text = "receive setting";
            // 
            // btn_setting_path
            // 
            this.btn_setting_path.BackColor = System.Drawing.Color.Gray;
            this.btn_setting_path.FlatAppearance.BorderSize = 0;
            this.btn_setting_path.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_setting_path.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.btn_setting_path.ForeColor = System.Drawing.Color.White;
            this.btn_setting_path.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_setting_path.Location = new System.Drawing.Point(10, 171);
            this.btn_setting_path.Name = "btn_setting_path";
            this.btn_setting_path.Size = new System.Drawing.Size(84, 24);
            this.btn_setting_path.TabIndex = 471;
            this.btn_setting_path.Text = "Set path";
            this.btn_setting_path.UseVisualStyleBackColor = false;
            this.btn_setting_path.Click += new System.EventHandler(this.btn_setting_path_Click);
            // 
            // txt_recv_path
            // 
            this.txt_recv_path.Font = new System.Drawing.Font("宋体", 8F);
            this.txt_recv_path.Location = new System.Drawing.Point(8, 147);
            this.txt_recv_path.Name = "txt_recv_path";
            this.txt_recv_path.ReadOnly = true;
            this.txt_recv_path.Size = new System.Drawing.Size(171, 20);
            this.txt_recv_path.TabIndex = 78;
            this.txt_recv_path.TextChanged += new System.EventHandler(this.txt_recv_path_TextChanged);
            this.txt_recv_path.MouseEnter += new System.EventHandler(this.txt_recv_path_MouseEnter);
            // 
            // cb_recv_saveLog
            // 
            this.cb_recv_saveLog.AutoSize = true;
            this.cb_recv_saveLog.Location = new System.Drawing.Point(10, 122);
            this.cb_recv_saveLog.Name = "cb_recv_saveLog";
            this.cb_recv_saveLog.Size = new System.Drawing.Size(122, 19);
            this.cb_recv_saveLog.TabIndex = 77;
            this.cb_recv_saveLog.Text = "Receive save";
            this.cb_recv_saveLog.UseVisualStyleBackColor = true;
            this.cb_recv_saveLog.CheckedChanged += new System.EventHandler(this.cb_recv_saveLog_CheckedChanged);
            // 
            // cb_recv_lineFeed
            // 
            this.cb_recv_lineFeed.AutoSize = true;
            this.cb_recv_lineFeed.Location = new System.Drawing.Point(10, 90);
            this.cb_recv_lineFeed.Name = "cb_recv_lineFeed";
            this.cb_recv_lineFeed.Size = new System.Drawing.Size(98, 19);
            this.cb_recv_lineFeed.TabIndex = 76;
            this.cb_recv_lineFeed.Text = "Auto wrap";
            this.cb_recv_lineFeed.UseVisualStyleBackColor = true;
            this.cb_recv_lineFeed.CheckedChanged += new System.EventHandler(this.cb_recv_lineFeed_CheckedChanged);
            // 
            // cb_recv_noshow
            // 
            this.cb_recv_noshow.AutoSize = true;
            this.cb_recv_noshow.Location = new System.Drawing.Point(10, 60);
            this.cb_recv_noshow.Name = "cb_recv_noshow";
            this.cb_recv_noshow.Size = new System.Drawing.Size(170, 19);
            this.cb_recv_noshow.TabIndex = 74;
            this.cb_recv_noshow.Text = "Data not displayed";
            this.cb_recv_noshow.UseVisualStyleBackColor = true;
            this.cb_recv_noshow.CheckedChanged += new System.EventHandler(this.cb_recv_noshow_CheckedChanged);
            // 
            // rb_recv_hexShow
            // 
            this.rb_recv_hexShow.AutoSize = true;
            this.rb_recv_hexShow.Location = new System.Drawing.Point(106, 28);
            this.rb_recv_hexShow.Name = "rb_recv_hexShow";
            this.rb_recv_hexShow.Size = new System.Drawing.Size(49, 19);
            this.rb_recv_hexShow.TabIndex = 73;
            this.rb_recv_hexShow.TabStop = true;
            this.rb_recv_hexShow.Text = "HEX";
            this.rb_recv_hexShow.UseVisualStyleBackColor = true;
            this.rb_recv_hexShow.CheckedChanged += new System.EventHandler(this.rb_recv_hexShow_CheckedChanged);
            // 
            // rb_recv_charShow
            // 
            this.rb_recv_charShow.AutoSize = true;
            this.rb_recv_charShow.Checked = true;
            this.rb_recv_charShow.Location = new System.Drawing.Point(11, 28);
            this.rb_recv_charShow.Name = "rb_recv_charShow";
            this.rb_recv_charShow.Size = new System.Drawing.Size(65, 19);
            this.rb_recv_charShow.TabIndex = 72;
            this.rb_recv_charShow.TabStop = true;
            this.rb_recv_charShow.Text = "ASCII";
            this.rb_recv_charShow.UseVisualStyleBackColor = true;
            this.rb_recv_charShow.CheckedChanged += new System.EventHandler(this.rb_recv_charShow_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_connect);
            this.groupBox1.Controls.Add(this.cbx_agreement_mode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.panel_NET);
            this.groupBox1.Controls.Add(this.panel_serialPort);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("宋体", 11F);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(183, 243);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NetworkSettings";
            // 
            // btn_connect
            // 
            this.btn_connect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(96)))));
            this.btn_connect.FlatAppearance.BorderSize = 0;
            this.btn_connect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_connect.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            this.btn_connect.ForeColor = System.Drawing.Color.White;
            this.btn_connect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_connect.Location = new System.Drawing.Point(5, 202);
            this.btn_connect.Name = "btn_connect";
            this.btn_connect.Size = new System.Drawing.Size(173, 35);
            this.btn_connect.TabIndex = 478;
            this.btn_connect.Text = "connect";
            this.btn_connect.UseVisualStyleBackColor = false;
            this.btn_connect.Click += new System.EventHandler(this.btn_connect_Click);
            // 
            // cbx_agreement_mode
            // 
            this.cbx_agreement_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_agreement_mode.FormattingEnabled = true;
            this.cbx_agreement_mode.Items.AddRange(new object[] {
            "Serial Port",
            "TCP Server",
            "TCP Client",
            "UDP"});
            this.cbx_agreement_mode.Location = new System.Drawing.Point(4, 35);
            this.cbx_agreement_mode.Name = "cbx_agreement_mode";
            this.cbx_agreement_mode.Size = new System.Drawing.Size(171, 23);
            this.cbx_agreement_mode.TabIndex = 473;
            this.cbx_agreement_mode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbx_agreement_mode_DrawItem);
            this.cbx_agreement_mode.SelectedIndexChanged += new System.EventHandler(this.cbx_agreement_mode_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10F);
            this.label6.Location = new System.Drawing.Point(49, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 14);
            this.label6.TabIndex = 472;
            this.label6.Text = "protocol type";
            // 
            // panel_NET
            // 
            this.panel_NET.Controls.Add(this.lab_remote);
            this.panel_NET.Controls.Add(this.txt_port);
            this.panel_NET.Controls.Add(this.cbx_ip);
            this.panel_NET.Controls.Add(this.lab_local);
            this.panel_NET.Font = new System.Drawing.Font("宋体", 9F);
            this.panel_NET.Location = new System.Drawing.Point(3, 61);
            this.panel_NET.Name = "panel_NET";
            this.panel_NET.Size = new System.Drawing.Size(178, 138);
            this.panel_NET.TabIndex = 477;
            // 
            // lab_remote
            // 
            this.lab_remote.AutoSize = true;
            this.lab_remote.Font = new System.Drawing.Font("宋体", 15F);
            this.lab_remote.Location = new System.Drawing.Point(61, 69);
            this.lab_remote.Name = "lab_remote";
            this.lab_remote.Size = new System.Drawing.Size(49, 20);
            this.lab_remote.TabIndex = 4;
            this.lab_remote.Text = "port";
            // 
            // txt_port
            // 
            this.txt_port.Font = new System.Drawing.Font("宋体", 11F);
            this.txt_port.Location = new System.Drawing.Point(2, 92);
            this.txt_port.Name = "txt_port";
            this.txt_port.Size = new System.Drawing.Size(171, 24);
            this.txt_port.TabIndex = 3;
            // 
            // cbx_ip
            // 
            this.cbx_ip.Font = new System.Drawing.Font("宋体", 11F);
            this.cbx_ip.FormattingEnabled = true;
            this.cbx_ip.Location = new System.Drawing.Point(2, 27);
            this.cbx_ip.Name = "cbx_ip";
            this.cbx_ip.Size = new System.Drawing.Size(171, 23);
            this.cbx_ip.TabIndex = 2;
            // 
            // lab_local
            // 
            this.lab_local.AutoSize = true;
            this.lab_local.Font = new System.Drawing.Font("宋体", 15F);
            this.lab_local.Location = new System.Drawing.Point(67, 4);
            this.lab_local.Name = "lab_local";
            this.lab_local.Size = new System.Drawing.Size(29, 20);
            this.lab_local.TabIndex = 1;
            this.lab_local.Text = "IP";
            // 
            // panel_serialPort
            // 
            this.panel_serialPort.Controls.Add(this.cbx_stop_bit);
            this.panel_serialPort.Controls.Add(this.label11);
            this.panel_serialPort.Controls.Add(this.cbx_data_bit);
            this.panel_serialPort.Controls.Add(this.label10);
            this.panel_serialPort.Controls.Add(this.cbx_parity);
            this.panel_serialPort.Controls.Add(this.label9);
            this.panel_serialPort.Controls.Add(this.cbx_baud);
            this.panel_serialPort.Controls.Add(this.label8);
            this.panel_serialPort.Controls.Add(this.cbx_COM);
            this.panel_serialPort.Controls.Add(this.label7);
            this.panel_serialPort.Font = new System.Drawing.Font("宋体", 9F);
            this.panel_serialPort.Location = new System.Drawing.Point(4, 61);
            this.panel_serialPort.Name = "panel_serialPort";
            this.panel_serialPort.Size = new System.Drawing.Size(174, 138);
            this.panel_serialPort.TabIndex = 1;
            // 
            // cbx_stop_bit
            // 
            this.cbx_stop_bit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_stop_bit.FormattingEnabled = true;
            this.cbx_stop_bit.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.cbx_stop_bit.Location = new System.Drawing.Point(52, 112);
            this.cbx_stop_bit.Name = "cbx_stop_bit";
            this.cbx_stop_bit.Size = new System.Drawing.Size(119, 20);
            this.cbx_stop_bit.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(5, 115);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 12);
            this.label11.TabIndex = 8;
            this.label11.Text = "StopBit";
            // 
            // cbx_data_bit
            // 
            this.cbx_data_bit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_data_bit.FormattingEnabled = true;
            this.cbx_data_bit.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.cbx_data_bit.Location = new System.Drawing.Point(52, 86);
            this.cbx_data_bit.Name = "cbx_data_bit";
            this.cbx_data_bit.Size = new System.Drawing.Size(119, 20);
            this.cbx_data_bit.TabIndex = 7;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "DataBit";
            // 
            // cbx_parity
            // 
            this.cbx_parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_parity.FormattingEnabled = true;
            this.cbx_parity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.cbx_parity.Location = new System.Drawing.Point(52, 60);
            this.cbx_parity.Name = "cbx_parity";
            this.cbx_parity.Size = new System.Drawing.Size(119, 20);
            this.cbx_parity.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(47, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "parity ";
            // 
            // cbx_baud
            // 
            this.cbx_baud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_baud.FormattingEnabled = true;
            this.cbx_baud.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "76800",
            "115200"});
            this.cbx_baud.Location = new System.Drawing.Point(52, 34);
            this.cbx_baud.Name = "cbx_baud";
            this.cbx_baud.Size = new System.Drawing.Size(119, 20);
            this.cbx_baud.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(5, 37);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "baud";
            // 
            // cbx_COM
            // 
            this.cbx_COM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_COM.FormattingEnabled = true;
            this.cbx_COM.Location = new System.Drawing.Point(52, 8);
            this.cbx_COM.Name = "cbx_COM";
            this.cbx_COM.Size = new System.Drawing.Size(119, 20);
            this.cbx_COM.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "serial";
            // 
            // btn_send
            // 
            this.btn_send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_send.BackColor = System.Drawing.Color.Gray;
            this.btn_send.Enabled = false;
            this.btn_send.FlatAppearance.BorderSize = 0;
            this.btn_send.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_send.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            this.btn_send.ForeColor = System.Drawing.Color.White;
            this.btn_send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_send.Location = new System.Drawing.Point(795, 610);
            this.btn_send.Name = "btn_send";
            this.btn_send.Size = new System.Drawing.Size(116, 84);
            this.btn_send.TabIndex = 469;
            this.btn_send.Text = "send";
            this.btn_send.UseVisualStyleBackColor = false;
            this.btn_send.Click += new System.EventHandler(this.btn_send_Click);
            // 
            // txt_send
            // 
            this.txt_send.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_send.Location = new System.Drawing.Point(195, 610);
            this.txt_send.Multiline = true;
            this.txt_send.Name = "txt_send";
            this.txt_send.Size = new System.Drawing.Size(595, 84);
            this.txt_send.TabIndex = 4;
            // 
            // gb_log
            // 
            this.gb_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_log.Font = new System.Drawing.Font("宋体", 11F);
            this.gb_log.Location = new System.Drawing.Point(195, 6);
            this.gb_log.Name = "gb_log";
            this.gb_log.Size = new System.Drawing.Size(716, 569);
            this.gb_log.TabIndex = 3;
            this.gb_log.TabStop = false;
            this.gb_log.Text = "v";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(56, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(310, 21);
            this.label4.TabIndex = 449;
            this.label4.Text = "NetworkDebuggingAssistant";
            // 
            // btn_topImage
            // 
            this.btn_topImage.BackColor = System.Drawing.Color.Transparent;
            this.btn_topImage.FlatAppearance.BorderSize = 0;
            this.btn_topImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_topImage.ForeColor = System.Drawing.Color.Transparent;
            this.btn_topImage.Image = global::X_SerialPort_NET.Properties.Resources._30X30;
            this.btn_topImage.Location = new System.Drawing.Point(12, -1);
            this.btn_topImage.Name = "btn_topImage";
            this.btn_topImage.Size = new System.Drawing.Size(44, 32);
            this.btn_topImage.TabIndex = 446;
            this.btn_topImage.UseVisualStyleBackColor = false;
            this.btn_topImage.MouseEnter += new System.EventHandler(this.btn_topImage_MouseEnter);
            // 
            // btn_version
            // 
            this.btn_version.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_version.BackColor = System.Drawing.Color.Transparent;
            this.btn_version.FlatAppearance.BorderSize = 0;
            this.btn_version.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_version.Image = global::X_SerialPort_NET.Properties.Resources.关于__2_;
            this.btn_version.Location = new System.Drawing.Point(732, -1);
            this.btn_version.Name = "btn_version";
            this.btn_version.Size = new System.Drawing.Size(44, 32);
            this.btn_version.TabIndex = 448;
            this.btn_version.UseVisualStyleBackColor = false;
            this.btn_version.Click += new System.EventHandler(this.btn_version_Click);
            // 
            // btn_Min
            // 
            this.btn_Min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Min.BackColor = System.Drawing.Color.Transparent;
            this.btn_Min.FlatAppearance.BorderSize = 0;
            this.btn_Min.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Min.Image = global::X_SerialPort_NET.Properties.Resources.最小化white;
            this.btn_Min.Location = new System.Drawing.Point(780, -1);
            this.btn_Min.Name = "btn_Min";
            this.btn_Min.Size = new System.Drawing.Size(44, 32);
            this.btn_Min.TabIndex = 447;
            this.btn_Min.UseVisualStyleBackColor = false;
            this.btn_Min.Click += new System.EventHandler(this.btn_Min_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.btn_Close.FlatAppearance.BorderSize = 0;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.ForeColor = System.Drawing.Color.Transparent;
            this.btn_Close.Image = global::X_SerialPort_NET.Properties.Resources.关闭White;
            this.btn_Close.Location = new System.Drawing.Point(874, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(44, 32);
            this.btn_Close.TabIndex = 445;
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_Max
            // 
            this.btn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Max.BackColor = System.Drawing.Color.Transparent;
            this.btn_Max.FlatAppearance.BorderSize = 0;
            this.btn_Max.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Max.Image = global::X_SerialPort_NET.Properties.Resources.最大化white;
            this.btn_Max.Location = new System.Drawing.Point(827, 1);
            this.btn_Max.Name = "btn_Max";
            this.btn_Max.Size = new System.Drawing.Size(44, 32);
            this.btn_Max.TabIndex = 446;
            this.btn_Max.UseVisualStyleBackColor = false;
            this.btn_Max.Click += new System.EventHandler(this.btn_Max_Click);
            // 
            // lab_language_change
            // 
            this.lab_language_change.AutoSize = true;
            this.lab_language_change.Font = new System.Drawing.Font("宋体", 10F);
            this.lab_language_change.ForeColor = System.Drawing.Color.White;
            this.lab_language_change.Location = new System.Drawing.Point(666, 8);
            this.lab_language_change.Name = "lab_language_change";
            this.lab_language_change.Size = new System.Drawing.Size(56, 14);
            this.lab_language_change.TabIndex = 473;
            this.lab_language_change.Text = "Chiness";
            this.lab_language_change.Click += new System.EventHandler(this.lab_language_change_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(96)))));
            this.ClientSize = new System.Drawing.Size(918, 760);
            this.Controls.Add(this.lab_language_change);
            this.Controls.Add(this.btn_topImage);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_version);
            this.Controls.Add(this.btn_Min);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Max);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDoubleClick);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gb_send_content.ResumeLayout(false);
            this.gb_send_content.PerformLayout();
            this.gb_receive_content.ResumeLayout(false);
            this.gb_receive_content.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_NET.ResumeLayout(false);
            this.panel_NET.PerformLayout();
            this.panel_serialPort.ResumeLayout(false);
            this.panel_serialPort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_Min;
        private System.Windows.Forms.Button btn_Max;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_version;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_topImage;
        private System.Windows.Forms.Button btn_send;
        private System.Windows.Forms.TextBox txt_send;
        private System.Windows.Forms.GroupBox gb_log;
        private System.Windows.Forms.GroupBox gb_send_content;
        private System.Windows.Forms.GroupBox gb_receive_content;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btn_restoration;
        private System.Windows.Forms.Label label_send;
        private System.Windows.Forms.Label label_receive;
        private System.Windows.Forms.Label label_number;
        private System.Windows.Forms.Button btn_clear_send;
        private System.Windows.Forms.Button btn_clear_log;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel_serialPort;
        private System.Windows.Forms.ComboBox cbx_stop_bit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cbx_data_bit;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbx_parity;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbx_baud;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbx_COM;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbx_agreement_mode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel_NET;
        private System.Windows.Forms.Label lab_local;
        private System.Windows.Forms.Label lab_remote;
        private System.Windows.Forms.TextBox txt_port;
        private System.Windows.Forms.ComboBox cbx_ip;
        private System.Windows.Forms.Button btn_connect;
        private System.Windows.Forms.CheckBox cb_seng_lineFeed;
        private System.Windows.Forms.CheckBox cb_send_noshow;
        private System.Windows.Forms.RadioButton rb_send_hexShow;
        private System.Windows.Forms.RadioButton rb_send_charShow;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txt_send_time;
        private System.Windows.Forms.CheckBox cbx_send_loop;
        private System.Windows.Forms.CheckBox cb_recv_lineFeed;
        private System.Windows.Forms.CheckBox cb_recv_noshow;
        private System.Windows.Forms.RadioButton rb_recv_hexShow;
        private System.Windows.Forms.RadioButton rb_recv_charShow;
        private System.Windows.Forms.Button btn_setting_path;
        private System.Windows.Forms.TextBox txt_recv_path;
        private System.Windows.Forms.CheckBox cb_recv_saveLog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lab_counter;
        private System.Windows.Forms.Label lab_language_change;
    }
}
