namespace LineUI
{
    partial class Choose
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
            this.vMessage = new System.Windows.Forms.Label();
            this.vOk = new System.Windows.Forms.Button();
            this.vCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // vMessage
            // 
            this.vMessage.BackColor = System.Drawing.Color.Transparent;
            this.vMessage.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vMessage.ForeColor = System.Drawing.Color.White;
            this.vMessage.Location = new System.Drawing.Point(0, 0);
            this.vMessage.Name = "vMessage";
            this.vMessage.Size = new System.Drawing.Size(400, 120);
            this.vMessage.TabIndex = 0;
            this.vMessage.Text = "提示";
            this.vMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vOk
            // 
            this.vOk.BackColor = System.Drawing.Color.DodgerBlue;
            this.vOk.FlatAppearance.BorderSize = 0;
            this.vOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vOk.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vOk.ForeColor = System.Drawing.Color.White;
            this.vOk.Location = new System.Drawing.Point(40, 135);
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(140, 45);
            this.vOk.TabIndex = 1;
            this.vOk.Text = "确定";
            this.vOk.UseVisualStyleBackColor = false;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vCancel
            // 
            this.vCancel.BackColor = System.Drawing.Color.DimGray;
            this.vCancel.FlatAppearance.BorderSize = 0;
            this.vCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vCancel.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vCancel.ForeColor = System.Drawing.Color.White;
            this.vCancel.Location = new System.Drawing.Point(220, 135);
            this.vCancel.Name = "vCancel";
            this.vCancel.Size = new System.Drawing.Size(140, 45);
            this.vCancel.TabIndex = 2;
            this.vCancel.Text = "取消";
            this.vCancel.UseVisualStyleBackColor = false;
            this.vCancel.Click += new System.EventHandler(this.vCancel_Click);
            // 
            // Choose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(80)))), ((int)(((byte)(141)))));
            this.BackgroundImage = global::LineUI.Properties.Resources.BgImg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.vCancel);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vMessage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Choose";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label vMessage;
        private System.Windows.Forms.Button vOk;
        private System.Windows.Forms.Button vCancel;
    }
}
