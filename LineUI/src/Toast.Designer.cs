namespace LineUI
{
    partial class Toast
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toast));
            this.vMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // vMessage
            // 
            this.vMessage.BackColor = System.Drawing.Color.Transparent;
            this.vMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vMessage.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vMessage.ForeColor = System.Drawing.Color.White;
            this.vMessage.Location = new System.Drawing.Point(0, 0);
            this.vMessage.Name = "vMessage";
            this.vMessage.Size = new System.Drawing.Size(400, 120);
            this.vMessage.TabIndex = 0;
            this.vMessage.Text = "提示";
            this.vMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Toast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(80)))), ((int)(((byte)(141)))));
            this.BackgroundImage = global::LineUI.Properties.Resources.BgImg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 120);
            this.Controls.Add(this.vMessage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Toast";
            this.Load += new System.EventHandler(this.Toast_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label vMessage;
    }
}
