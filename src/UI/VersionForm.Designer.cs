namespace X_SerialPort_NET.UI
{
    partial class VersionForm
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
            this.lab_software_name = new System.Windows.Forms.Label();
            this.lab_version = new System.Windows.Forms.Label();
            this.txt_message = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lab_software_name
            // 
            this.lab_software_name.AutoSize = true;
            this.lab_software_name.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold);
            this.lab_software_name.Location = new System.Drawing.Point(12, 12);
            this.lab_software_name.Name = "lab_software_name";
            this.lab_software_name.TabIndex = 0;
            // 
            // lab_version
            // 
            this.lab_version.AutoSize = true;
            this.lab_version.Font = new System.Drawing.Font("宋体", 12F);
            this.lab_version.Location = new System.Drawing.Point(12, 44);
            this.lab_version.Name = "lab_version";
            this.lab_version.TabIndex = 1;
            // 
            // txt_message
            // 
            this.txt_message.Location = new System.Drawing.Point(12, 72);
            this.txt_message.Multiline = true;
            this.txt_message.Name = "txt_message";
            this.txt_message.ReadOnly = true;
            this.txt_message.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_message.Size = new System.Drawing.Size(600, 240);
            this.txt_message.TabIndex = 2;
            this.txt_message.TabStop = false;
            // 
            // btn_ok
            // 
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(537, 322);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 28);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "OK";
            // 
            // VersionForm
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 362);
            this.Controls.Add(this.lab_software_name);
            this.Controls.Add(this.lab_version);
            this.Controls.Add(this.txt_message);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lab_software_name;
        private System.Windows.Forms.Label lab_version;
        private System.Windows.Forms.TextBox txt_message;
        private System.Windows.Forms.Button btn_ok;
    }
}
