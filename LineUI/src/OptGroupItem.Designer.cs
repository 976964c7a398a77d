namespace LineUI
{
    partial class OptGroupItem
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
            this.vOpt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // vOpt
            // 
            this.vOpt.AutoSize = true;
            this.vOpt.BackColor = System.Drawing.Color.Transparent;
            this.vOpt.BackgroundImage = global::LineUI.Properties.Resources.btn3;
            this.vOpt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vOpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vOpt.FlatAppearance.BorderSize = 0;
            this.vOpt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vOpt.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vOpt.ForeColor = System.Drawing.Color.White;
            this.vOpt.Location = new System.Drawing.Point(0, 0);
            this.vOpt.Name = "vOpt";
            this.vOpt.Size = new System.Drawing.Size(62, 37);
            this.vOpt.TabIndex = 91;
            this.vOpt.Text = "功能";
            this.vOpt.UseVisualStyleBackColor = false;
            this.vOpt.Click += new System.EventHandler(this.vOpt_Click);
            // 
            // OptGroupItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.vOpt);
            this.Name = "OptGroupItem";
            this.Size = new System.Drawing.Size(62, 37);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button vOpt;
    }
}
