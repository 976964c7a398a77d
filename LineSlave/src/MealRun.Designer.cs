namespace LineSlave.UI
{
    partial class MealRun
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.vTop = new System.Windows.Forms.FlowLayoutPanel();
            this.vMeal = new LineSlave.Controls.MealCard();
            this.tankCard1 = new LineSlave.Controls.TankCard();
            this.vBranch = new System.Windows.Forms.FlowLayoutPanel();
            this.branchCard2 = new LineSlave.Controls.BranchCard();
            this.vTop.SuspendLayout();
            this.vBranch.SuspendLayout();
            this.SuspendLayout();
            // 
            // vTop
            // 
            this.vTop.AutoSize = true;
            this.vTop.Controls.Add(this.vMeal);
            this.vTop.Controls.Add(this.tankCard1);
            this.vTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.vTop.Location = new System.Drawing.Point(0, 0);
            this.vTop.Name = "vTop";
            this.vTop.Size = new System.Drawing.Size(1280, 220);
            this.vTop.TabIndex = 0;
            // 
            // vMeal
            // 
            this.vMeal.BackColor = System.Drawing.Color.Transparent;
            this.vMeal.BackgroundImage = global::LineSlave.Properties.Resources.mbg3;
            this.vMeal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.vMeal.Location = new System.Drawing.Point(10, 10);
            this.vMeal.Margin = new System.Windows.Forms.Padding(10);
            this.vMeal.Name = "vMeal";
            this.vMeal.Size = new System.Drawing.Size(300, 200);
            this.vMeal.TabIndex = 2;
            // 
            // tankCard1
            // 
            this.tankCard1.BackColor = System.Drawing.Color.Transparent;
            this.tankCard1.BackgroundImage = global::LineSlave.Properties.Resources.mbg3;
            this.tankCard1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tankCard1.Location = new System.Drawing.Point(330, 10);
            this.tankCard1.Margin = new System.Windows.Forms.Padding(10);
            this.tankCard1.Name = "tankCard1";
            this.tankCard1.Size = new System.Drawing.Size(300, 200);
            this.tankCard1.TabIndex = 0;
            // 
            // vBranch
            // 
            this.vBranch.AutoSize = true;
            this.vBranch.Controls.Add(this.branchCard2);
            this.vBranch.Dock = System.Windows.Forms.DockStyle.Top;
            this.vBranch.Location = new System.Drawing.Point(0, 220);
            this.vBranch.Name = "vBranch";
            this.vBranch.Size = new System.Drawing.Size(1280, 146);
            this.vBranch.TabIndex = 1;
            // 
            // branchCard2
            // 
            this.branchCard2.BackColor = System.Drawing.Color.Transparent;
            this.branchCard2.Location = new System.Drawing.Point(10, 10);
            this.branchCard2.Margin = new System.Windows.Forms.Padding(10);
            this.branchCard2.Name = "branchCard2";
            this.branchCard2.Size = new System.Drawing.Size(600, 126);
            this.branchCard2.TabIndex = 1;
            // 
            // MealRun
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.vBranch);
            this.Controls.Add(this.vTop);
            this.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.Name = "MealRun";
            this.Size = new System.Drawing.Size(1280, 800);
            this.Load += new System.EventHandler(this.MealRun_Load);
            this.vTop.ResumeLayout(false);
            this.vBranch.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel vTop;
        private Controls.TankCard tankCard1;
        private System.Windows.Forms.FlowLayoutPanel vBranch;
        private Controls.BranchCard branchCard2;
        private Controls.MealCard vMeal;
    }
}
