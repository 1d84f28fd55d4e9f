namespace PellaRa.LineGene.Configuration
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnSaveTemplate = new System.Windows.Forms.Button();
            this.btnXlsxToConf = new System.Windows.Forms.Button();
            this.btn生成所有配置文件 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSaveTemplate
            // 
            this.btnSaveTemplate.Location = new System.Drawing.Point(31, 44);
            this.btnSaveTemplate.Name = "btnSaveTemplate";
            this.btnSaveTemplate.Size = new System.Drawing.Size(258, 42);
            this.btnSaveTemplate.TabIndex = 0;
            this.btnSaveTemplate.Text = "保存程序配置模板 ( ==> .xlsx )";
            this.btnSaveTemplate.UseVisualStyleBackColor = true;
            this.btnSaveTemplate.Click += new System.EventHandler(this.btnSaveTemplate_Click);
            // 
            // btnXlsxToConf
            // 
            this.btnXlsxToConf.Location = new System.Drawing.Point(31, 117);
            this.btnXlsxToConf.Name = "btnXlsxToConf";
            this.btnXlsxToConf.Size = new System.Drawing.Size(258, 42);
            this.btnXlsxToConf.TabIndex = 1;
            this.btnXlsxToConf.Text = "生成程序配置文件 ( .xlsx ==> .conf )";
            this.btnXlsxToConf.UseVisualStyleBackColor = true;
            this.btnXlsxToConf.Click += new System.EventHandler(this.btnXlsxToConf_Click);
            // 
            // btn生成所有配置文件
            // 
            this.btn生成所有配置文件.Location = new System.Drawing.Point(31, 186);
            this.btn生成所有配置文件.Name = "btn生成所有配置文件";
            this.btn生成所有配置文件.Size = new System.Drawing.Size(258, 42);
            this.btn生成所有配置文件.TabIndex = 2;
            this.btn生成所有配置文件.Text = "生成24个程序配置文件 ( .xlsx ==> .conf )";
            this.btn生成所有配置文件.UseVisualStyleBackColor = true;
            this.btn生成所有配置文件.Click += new System.EventHandler(this.btn生成所有配置文件_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 260);
            this.Controls.Add(this.btn生成所有配置文件);
            this.Controls.Add(this.btnXlsxToConf);
            this.Controls.Add(this.btnSaveTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.Text = "程序配置";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnSaveTemplate;
        private System.Windows.Forms.Button btnXlsxToConf;
        private System.Windows.Forms.Button btn生成所有配置文件;
    }
}
