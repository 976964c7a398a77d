namespace LineSlave.UI
{
    partial class Menu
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
            this.vContent = new System.Windows.Forms.FlowLayoutPanel();
            this.vHome = new System.Windows.Forms.Panel();
            this.vMeal = new System.Windows.Forms.Panel();
            this.vPigpen = new System.Windows.Forms.Panel();
            this.vFeed = new System.Windows.Forms.Panel();
            this.vHistory = new System.Windows.Forms.Panel();
            this.vStatic = new System.Windows.Forms.Panel();
            this.vSetting = new System.Windows.Forms.Panel();
            this.vExit = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.vContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.SuspendLayout();
            // 
            // vContent
            // 
            this.vContent.BackColor = System.Drawing.Color.Transparent;
            this.vContent.Controls.Add(this.vHome);
            this.vContent.Controls.Add(this.vMeal);
            this.vContent.Controls.Add(this.vPigpen);
            this.vContent.Controls.Add(this.vFeed);
            this.vContent.Controls.Add(this.vHistory);
            this.vContent.Controls.Add(this.vStatic);
            this.vContent.Controls.Add(this.vSetting);
            this.vContent.Controls.Add(this.vExit);
            this.vContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vContent.Location = new System.Drawing.Point(0, 0);
            this.vContent.Name = "vContent";
            this.vContent.Size = new System.Drawing.Size(1800, 1200);
            this.vContent.TabIndex = 0;
            this.vContent.Click += new System.EventHandler(this.vContent_Click);
            // 
            // vHome
            // 
            this.vHome.BackgroundImage = global::LineSlave.Properties.Resources.run;
            this.vHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vHome.Location = new System.Drawing.Point(53, 53);
            this.vHome.Margin = new System.Windows.Forms.Padding(53);
            this.vHome.Name = "vHome";
            this.vHome.Size = new System.Drawing.Size(300, 300);
            this.vHome.TabIndex = 2;
            this.vHome.Click += new System.EventHandler(this.vHome_Click);
            // 
            // vMeal
            // 
            this.vMeal.BackgroundImage = global::LineSlave.Properties.Resources.meal;
            this.vMeal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vMeal.Location = new System.Drawing.Point(459, 53);
            this.vMeal.Margin = new System.Windows.Forms.Padding(53);
            this.vMeal.Name = "vMeal";
            this.vMeal.Size = new System.Drawing.Size(300, 300);
            this.vMeal.TabIndex = 9;
            this.vMeal.Click += new System.EventHandler(this.vMeal_Click);
            // 
            // vPigpen
            // 
            this.vPigpen.BackgroundImage = global::LineSlave.Properties.Resources.branch;
            this.vPigpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vPigpen.Location = new System.Drawing.Point(865, 53);
            this.vPigpen.Margin = new System.Windows.Forms.Padding(53);
            this.vPigpen.Name = "vPigpen";
            this.vPigpen.Size = new System.Drawing.Size(300, 300);
            this.vPigpen.TabIndex = 10;
            this.vPigpen.Click += new System.EventHandler(this.vPigpen_Click);
            // 
            // vFeed
            // 
            this.vFeed.BackgroundImage = global::LineSlave.Properties.Resources.feed;
            this.vFeed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vFeed.Location = new System.Drawing.Point(1271, 53);
            this.vFeed.Margin = new System.Windows.Forms.Padding(53);
            this.vFeed.Name = "vFeed";
            this.vFeed.Size = new System.Drawing.Size(300, 300);
            this.vFeed.TabIndex = 11;
            this.vFeed.Click += new System.EventHandler(this.vFeed_Click);
            // 
            // vHistory
            // 
            this.vHistory.BackgroundImage = global::LineSlave.Properties.Resources.history;
            this.vHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vHistory.Location = new System.Drawing.Point(53, 459);
            this.vHistory.Margin = new System.Windows.Forms.Padding(53);
            this.vHistory.Name = "vHistory";
            this.vHistory.Size = new System.Drawing.Size(300, 300);
            this.vHistory.TabIndex = 12;
            this.vHistory.Click += new System.EventHandler(this.vHistory_Click);
            // 
            // vStatic
            // 
            this.vStatic.BackgroundImage = global::LineSlave.Properties.Resources.system;
            this.vStatic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vStatic.Location = new System.Drawing.Point(459, 459);
            this.vStatic.Margin = new System.Windows.Forms.Padding(53);
            this.vStatic.Name = "vStatic";
            this.vStatic.Size = new System.Drawing.Size(300, 300);
            this.vStatic.TabIndex = 13;
            this.vStatic.Visible = false;
            this.vStatic.Click += new System.EventHandler(this.vStatic_Click);
            // 
            // vSetting
            // 
            this.vSetting.BackgroundImage = global::LineSlave.Properties.Resources.config;
            this.vSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vSetting.Location = new System.Drawing.Point(865, 459);
            this.vSetting.Margin = new System.Windows.Forms.Padding(53);
            this.vSetting.Name = "vSetting";
            this.vSetting.Size = new System.Drawing.Size(300, 300);
            this.vSetting.TabIndex = 14;
            this.vSetting.Visible = false;
            this.vSetting.Click += new System.EventHandler(this.vSetting_Click);
            // 
            // vExit
            // 
            this.vExit.BackgroundImage = global::LineSlave.Properties.Resources.exit;
            this.vExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vExit.Location = new System.Drawing.Point(1271, 459);
            this.vExit.Margin = new System.Windows.Forms.Padding(53);
            this.vExit.Name = "vExit";
            this.vExit.Size = new System.Drawing.Size(300, 300);
            this.vExit.TabIndex = 15;
            this.vExit.Visible = false;
            this.vExit.Click += new System.EventHandler(this.vExit_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 23);
            this.label8.TabIndex = 0;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Location = new System.Drawing.Point(0, 0);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(100, 50);
            this.pictureBox8.TabIndex = 0;
            this.pictureBox8.TabStop = false;
            // 
            // Menu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.DimGray;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.vContent);
            this.DoubleBuffered = true;
            this.Name = "Menu";
            this.Size = new System.Drawing.Size(1800, 1200);
            this.Load += new System.EventHandler(this.Menu_Load);
            this.vContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel vContent;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Panel vHome;
        private System.Windows.Forms.Panel vMeal;
        private System.Windows.Forms.Panel vPigpen;
        private System.Windows.Forms.Panel vFeed;
        private System.Windows.Forms.Panel vHistory;
        private System.Windows.Forms.Panel vStatic;
        private System.Windows.Forms.Panel vSetting;
        private System.Windows.Forms.Panel vExit;
    }
}
