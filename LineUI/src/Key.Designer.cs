namespace LineUI
{
    partial class Key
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
            this.vTip = new System.Windows.Forms.Label();
            this.vValue = new System.Windows.Forms.Label();
            this.vNum7 = new System.Windows.Forms.Button();
            this.vNum8 = new System.Windows.Forms.Button();
            this.vNum9 = new System.Windows.Forms.Button();
            this.vBack = new System.Windows.Forms.Button();
            this.vNum4 = new System.Windows.Forms.Button();
            this.vNum5 = new System.Windows.Forms.Button();
            this.vNum6 = new System.Windows.Forms.Button();
            this.vClear = new System.Windows.Forms.Button();
            this.vNum1 = new System.Windows.Forms.Button();
            this.vNum2 = new System.Windows.Forms.Button();
            this.vNum3 = new System.Windows.Forms.Button();
            this.vCancel = new System.Windows.Forms.Button();
            this.vNum0 = new System.Windows.Forms.Button();
            this.vDot = new System.Windows.Forms.Button();
            this.vOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // vTip
            // 
            this.vTip.BackColor = System.Drawing.Color.Transparent;
            this.vTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vTip.ForeColor = System.Drawing.Color.White;
            this.vTip.Location = new System.Drawing.Point(10, 5);
            this.vTip.Name = "vTip";
            this.vTip.Size = new System.Drawing.Size(281, 30);
            this.vTip.TabIndex = 0;
            this.vTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vValue
            // 
            this.vValue.BackColor = System.Drawing.Color.White;
            this.vValue.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vValue.Location = new System.Drawing.Point(10, 40);
            this.vValue.Name = "vValue";
            this.vValue.Size = new System.Drawing.Size(281, 45);
            this.vValue.TabIndex = 1;
            this.vValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vNum7
            // 
            this.vNum7.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum7.FlatAppearance.BorderSize = 0;
            this.vNum7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum7.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum7.ForeColor = System.Drawing.Color.White;
            this.vNum7.Location = new System.Drawing.Point(10, 95);
            this.vNum7.Name = "vNum7";
            this.vNum7.Size = new System.Drawing.Size(65, 65);
            this.vNum7.TabIndex = 2;
            this.vNum7.Text = "7";
            this.vNum7.UseVisualStyleBackColor = false;
            this.vNum7.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum8
            // 
            this.vNum8.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum8.FlatAppearance.BorderSize = 0;
            this.vNum8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum8.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum8.ForeColor = System.Drawing.Color.White;
            this.vNum8.Location = new System.Drawing.Point(82, 95);
            this.vNum8.Name = "vNum8";
            this.vNum8.Size = new System.Drawing.Size(65, 65);
            this.vNum8.TabIndex = 3;
            this.vNum8.Text = "8";
            this.vNum8.UseVisualStyleBackColor = false;
            this.vNum8.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum9
            // 
            this.vNum9.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum9.FlatAppearance.BorderSize = 0;
            this.vNum9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum9.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum9.ForeColor = System.Drawing.Color.White;
            this.vNum9.Location = new System.Drawing.Point(154, 95);
            this.vNum9.Name = "vNum9";
            this.vNum9.Size = new System.Drawing.Size(65, 65);
            this.vNum9.TabIndex = 4;
            this.vNum9.Text = "9";
            this.vNum9.UseVisualStyleBackColor = false;
            this.vNum9.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vBack
            // 
            this.vBack.BackColor = System.Drawing.Color.DimGray;
            this.vBack.FlatAppearance.BorderSize = 0;
            this.vBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vBack.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vBack.ForeColor = System.Drawing.Color.White;
            this.vBack.Location = new System.Drawing.Point(226, 95);
            this.vBack.Name = "vBack";
            this.vBack.Size = new System.Drawing.Size(65, 65);
            this.vBack.TabIndex = 5;
            this.vBack.Text = "←";
            this.vBack.UseVisualStyleBackColor = false;
            this.vBack.Click += new System.EventHandler(this.vBack_Click);
            // 
            // vNum4
            // 
            this.vNum4.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum4.FlatAppearance.BorderSize = 0;
            this.vNum4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum4.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum4.ForeColor = System.Drawing.Color.White;
            this.vNum4.Location = new System.Drawing.Point(10, 167);
            this.vNum4.Name = "vNum4";
            this.vNum4.Size = new System.Drawing.Size(65, 65);
            this.vNum4.TabIndex = 6;
            this.vNum4.Text = "4";
            this.vNum4.UseVisualStyleBackColor = false;
            this.vNum4.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum5
            // 
            this.vNum5.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum5.FlatAppearance.BorderSize = 0;
            this.vNum5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum5.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum5.ForeColor = System.Drawing.Color.White;
            this.vNum5.Location = new System.Drawing.Point(82, 167);
            this.vNum5.Name = "vNum5";
            this.vNum5.Size = new System.Drawing.Size(65, 65);
            this.vNum5.TabIndex = 7;
            this.vNum5.Text = "5";
            this.vNum5.UseVisualStyleBackColor = false;
            this.vNum5.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum6
            // 
            this.vNum6.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum6.FlatAppearance.BorderSize = 0;
            this.vNum6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum6.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum6.ForeColor = System.Drawing.Color.White;
            this.vNum6.Location = new System.Drawing.Point(154, 167);
            this.vNum6.Name = "vNum6";
            this.vNum6.Size = new System.Drawing.Size(65, 65);
            this.vNum6.TabIndex = 8;
            this.vNum6.Text = "6";
            this.vNum6.UseVisualStyleBackColor = false;
            this.vNum6.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vClear
            // 
            this.vClear.BackColor = System.Drawing.Color.DimGray;
            this.vClear.FlatAppearance.BorderSize = 0;
            this.vClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vClear.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vClear.ForeColor = System.Drawing.Color.White;
            this.vClear.Location = new System.Drawing.Point(226, 167);
            this.vClear.Name = "vClear";
            this.vClear.Size = new System.Drawing.Size(65, 65);
            this.vClear.TabIndex = 9;
            this.vClear.Text = "清空";
            this.vClear.UseVisualStyleBackColor = false;
            this.vClear.Click += new System.EventHandler(this.vClear_Click);
            // 
            // vNum1
            // 
            this.vNum1.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum1.FlatAppearance.BorderSize = 0;
            this.vNum1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum1.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum1.ForeColor = System.Drawing.Color.White;
            this.vNum1.Location = new System.Drawing.Point(10, 239);
            this.vNum1.Name = "vNum1";
            this.vNum1.Size = new System.Drawing.Size(65, 65);
            this.vNum1.TabIndex = 10;
            this.vNum1.Text = "1";
            this.vNum1.UseVisualStyleBackColor = false;
            this.vNum1.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum2
            // 
            this.vNum2.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum2.FlatAppearance.BorderSize = 0;
            this.vNum2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum2.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum2.ForeColor = System.Drawing.Color.White;
            this.vNum2.Location = new System.Drawing.Point(82, 239);
            this.vNum2.Name = "vNum2";
            this.vNum2.Size = new System.Drawing.Size(65, 65);
            this.vNum2.TabIndex = 11;
            this.vNum2.Text = "2";
            this.vNum2.UseVisualStyleBackColor = false;
            this.vNum2.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vNum3
            // 
            this.vNum3.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum3.FlatAppearance.BorderSize = 0;
            this.vNum3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum3.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum3.ForeColor = System.Drawing.Color.White;
            this.vNum3.Location = new System.Drawing.Point(154, 239);
            this.vNum3.Name = "vNum3";
            this.vNum3.Size = new System.Drawing.Size(65, 65);
            this.vNum3.TabIndex = 12;
            this.vNum3.Text = "3";
            this.vNum3.UseVisualStyleBackColor = false;
            this.vNum3.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vCancel
            // 
            this.vCancel.BackColor = System.Drawing.Color.DimGray;
            this.vCancel.FlatAppearance.BorderSize = 0;
            this.vCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vCancel.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vCancel.ForeColor = System.Drawing.Color.White;
            this.vCancel.Location = new System.Drawing.Point(226, 239);
            this.vCancel.Name = "vCancel";
            this.vCancel.Size = new System.Drawing.Size(65, 65);
            this.vCancel.TabIndex = 13;
            this.vCancel.Text = "取消";
            this.vCancel.UseVisualStyleBackColor = false;
            this.vCancel.Click += new System.EventHandler(this.vCancel_Click);
            // 
            // vNum0
            // 
            this.vNum0.BackColor = System.Drawing.Color.SteelBlue;
            this.vNum0.FlatAppearance.BorderSize = 0;
            this.vNum0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vNum0.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vNum0.ForeColor = System.Drawing.Color.White;
            this.vNum0.Location = new System.Drawing.Point(10, 311);
            this.vNum0.Name = "vNum0";
            this.vNum0.Size = new System.Drawing.Size(65, 65);
            this.vNum0.TabIndex = 14;
            this.vNum0.Text = "0";
            this.vNum0.UseVisualStyleBackColor = false;
            this.vNum0.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vDot
            // 
            this.vDot.BackColor = System.Drawing.Color.SteelBlue;
            this.vDot.FlatAppearance.BorderSize = 0;
            this.vDot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vDot.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vDot.ForeColor = System.Drawing.Color.White;
            this.vDot.Location = new System.Drawing.Point(82, 311);
            this.vDot.Name = "vDot";
            this.vDot.Size = new System.Drawing.Size(65, 65);
            this.vDot.TabIndex = 15;
            this.vDot.Text = ".";
            this.vDot.UseVisualStyleBackColor = false;
            this.vDot.Click += new System.EventHandler(this.vNum_Click);
            // 
            // vOk
            // 
            this.vOk.BackColor = System.Drawing.Color.DodgerBlue;
            this.vOk.FlatAppearance.BorderSize = 0;
            this.vOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.vOk.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vOk.ForeColor = System.Drawing.Color.White;
            this.vOk.Location = new System.Drawing.Point(154, 311);
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(137, 65);
            this.vOk.TabIndex = 16;
            this.vOk.Text = "确定";
            this.vOk.UseVisualStyleBackColor = false;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // Key
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(80)))), ((int)(((byte)(141)))));
            this.BackgroundImage = global::LineUI.Properties.Resources.BgImg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(301, 381);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vDot);
            this.Controls.Add(this.vNum0);
            this.Controls.Add(this.vCancel);
            this.Controls.Add(this.vNum3);
            this.Controls.Add(this.vNum2);
            this.Controls.Add(this.vNum1);
            this.Controls.Add(this.vClear);
            this.Controls.Add(this.vNum6);
            this.Controls.Add(this.vNum5);
            this.Controls.Add(this.vNum4);
            this.Controls.Add(this.vBack);
            this.Controls.Add(this.vNum9);
            this.Controls.Add(this.vNum8);
            this.Controls.Add(this.vNum7);
            this.Controls.Add(this.vValue);
            this.Controls.Add(this.vTip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Key";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label vTip;
        private System.Windows.Forms.Label vValue;
        private System.Windows.Forms.Button vNum7;
        private System.Windows.Forms.Button vNum8;
        private System.Windows.Forms.Button vNum9;
        private System.Windows.Forms.Button vBack;
        private System.Windows.Forms.Button vNum4;
        private System.Windows.Forms.Button vNum5;
        private System.Windows.Forms.Button vNum6;
        private System.Windows.Forms.Button vClear;
        private System.Windows.Forms.Button vNum1;
        private System.Windows.Forms.Button vNum2;
        private System.Windows.Forms.Button vNum3;
        private System.Windows.Forms.Button vCancel;
        private System.Windows.Forms.Button vNum0;
        private System.Windows.Forms.Button vDot;
        private System.Windows.Forms.Button vOk;
    }
}
