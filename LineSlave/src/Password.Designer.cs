namespace LineSlave.UI
{
    partial class Password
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Password));
            this.label1 = new System.Windows.Forms.Label();
            this.vPassword = new System.Windows.Forms.Label();
            this.vOk = new System.Windows.Forms.Button();
            this.vClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.vClose)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 51);
            this.label1.TabIndex = 0;
            this.label1.Text = "配置密码";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vPassword
            // 
            this.vPassword.BackColor = System.Drawing.Color.White;
            this.vPassword.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vPassword.Location = new System.Drawing.Point(121, 70);
            this.vPassword.Name = "vPassword";
            this.vPassword.Size = new System.Drawing.Size(158, 29);
            this.vPassword.TabIndex = 61;
            this.vPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vPassword.Click += new System.EventHandler(this.vPassword_Click);
            // 
            // vOk
            // 
            this.vOk.BackColor = System.Drawing.Color.DodgerBlue;
            this.vOk.FlatAppearance.BorderSize = 0;
            this.vOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vOk.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vOk.ForeColor = System.Drawing.Color.White;
            this.vOk.Location = new System.Drawing.Point(121, 130);
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(158, 38);
            this.vOk.TabIndex = 62;
            this.vOk.Text = "确定";
            this.vOk.UseVisualStyleBackColor = false;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vClose
            // 
            this.vClose.BackColor = System.Drawing.Color.Transparent;
            this.vClose.BackgroundImage = global::LineSlave.Properties.Resources.关闭;
            this.vClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vClose.Location = new System.Drawing.Point(360, 0);
            this.vClose.Name = "vClose";
            this.vClose.Size = new System.Drawing.Size(40, 40);
            this.vClose.TabIndex = 63;
            this.vClose.TabStop = false;
            this.vClose.Click += new System.EventHandler(this.vClose_Click);
            // 
            // Password
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(54)))), ((int)(((byte)(67)))));
            this.BackgroundImage = global::LineSlave.Properties.Resources.BgImg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.vClose);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vPassword);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Password";
            this.Load += new System.EventHandler(this.Password_Load);
            ((System.ComponentModel.ISupportInitialize)(this.vClose)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label vPassword;
        private System.Windows.Forms.Button vOk;
        private System.Windows.Forms.PictureBox vClose;
    }
}
