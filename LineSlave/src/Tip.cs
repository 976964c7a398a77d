using System;
using System.Drawing;
using System.Windows.Forms;

namespace LineSlave.UI
{
    /// <summary>
    /// 报警信息: the master's alarm log, newest first.
    /// </summary>
    public class Tip : Form
    {
        private Label vTitle;
        private PictureBox vClose;
        private DataGridView vList;

        public Tip()
        {
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.None;
            ClientSize = new Size(720, 480);
            BackColor = Color.FromArgb(48, 54, 67);
            vTitle = new Label { Text = "报警信息", Dock = DockStyle.Top, Height = 50, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.CornflowerBlue, Font = new Font("微软雅黑", 15.75F) };
            vClose = new PictureBox { BackgroundImage = Properties.Resources.关闭, BackgroundImageLayout = ImageLayout.Stretch, Size = new Size(40, 40), Location = new Point(680, 0) };
            vClose.Click += (s, e) => Close();
            vList = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false,
                BackgroundColor = Color.White,
                Font = new Font("微软雅黑", 12F)
            };
            vList.RowTemplate.DefaultCellStyle.Font = vList.Font;
            // Headers use the same 12-point font as the cells.
            vList.ColumnHeadersDefaultCellStyle.Font = vList.Font;
            vList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // These DataPropertyNames must match properties of the alarm items, since columns are
            // not generated.
            vList.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "CreateTime", HeaderText = "时间", Width = 200 });
            vList.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Text", HeaderText = "内容", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // The list goes in first and the title last, so the Top title docks first and the list
            // fills below it. The close picture has no Dock; it sits at its Location inside the
            // 50-high title strip, and since it is added before the title it is drawn over it.
            Controls.Add(vList);
            Controls.Add(vClose);
            Controls.Add(vTitle);
            Load += Tip_Load;
        }

        private void Tip_Load(object sender, EventArgs e)
        {
            try
            {
                vList.DataSource = LineApi.GetAlarmList();
            }
            catch (Exception)
            {
                // The grid stays empty, and only this toast tells the user the load failed.
                LineUI.Toast.Show("与主机断开连接");
            }
        }
    }
}
