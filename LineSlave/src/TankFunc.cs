using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LineData.Models;
using LineUI;

namespace LineSlave.UI
{
    /// <summary>
    /// 手动操作: runs one operation group of the master on this tank, with a branch or none.
    /// </summary>
    public class TankFunc : Form
    {
        private TankModel mTank;
        private List<BranchModel> mBranchList;
        private KeyValuePair<string, string> mOptGroup;
        private Label vTitle;
        private PictureBox vClose;
        private FlowLayoutPanel vOpts;
        private ComboBox vBranch;
        private Label vOpt;
        private Button vStart;
        private Button vStop;

        public TankFunc(TankModel tank, List<BranchModel> branchList)
        {
            mTank = tank;
            // Only the branches fed from this tank's group can take its feed.
            mBranchList = branchList.Where(t => t.Group != null && t.Group.TankGroupId == tank.GroupId).ToList();
            StartPosition = FormStartPosition.CenterScreen;
            // With no border, the close picture is the on-screen way to leave this form.
            FormBorderStyle = FormBorderStyle.None;
            ClientSize = new Size(720, 480);
            BackColor = Color.White;
            Font = new Font("微软雅黑", 15F);
            vTitle = new Label { Text = string.Format("{0}号罐 手动操作", tank.No), Location = new Point(14, 10), AutoSize = true, ForeColor = Color.DodgerBlue };
            vClose = new PictureBox { BackgroundImage = Properties.Resources.close, BackgroundImageLayout = ImageLayout.Stretch, Size = new Size(36, 36), Location = new Point(676, 8) };
            vClose.Click += (s, e) => Close();
            vOpts = new FlowLayoutPanel { Location = new Point(10, 60), Size = new Size(700, 300), AutoScroll = true };
            vBranch = new ComboBox { Location = new Point(14, 376), Size = new Size(200, 36), DropDownStyle = ComboBoxStyle.DropDownList };
            // Index 0 is "无分路", so combo item i maps to mBranchList[i - 1]. Keep the two in the
            // same order.
            vBranch.Items.Add("无分路");
            foreach (var item in mBranchList)
            {
                vBranch.Items.Add(string.Format("{0}号分路", item.No));
            }
            vBranch.SelectedIndex = 0;
            vOpt = new Label { Location = new Point(230, 380), Size = new Size(470, 36), Text = "请选择操作" };
            vStart = newButton("启动", 14);
            vStop = newButton("停止", 160);
            vStart.Click += vStart_Click;
            vStop.Click += vStop_Click;
            Controls.AddRange(new Control[] { vTitle, vClose, vOpts, vBranch, vOpt, vStart, vStop });
            Load += TankFunc_Load;
        }

        private Button newButton(string text, int x)
        {
            return new Button
            {
                Text = text,
                Location = new Point(x, 426),
                Size = new Size(130, 42),
                ForeColor = Color.White,
                BackgroundImage = Properties.Resources.btn,
                BackgroundImageLayout = ImageLayout.Stretch,
                FlatStyle = FlatStyle.Flat,
                UseVisualStyleBackColor = false
            };
        }

        private void TankFunc_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (var group in LineApi.GetOptGroups())
                {
                    var item = new OptGroupItem();
                    item.SetOptGroup(group);
                    item.BtnClicked = t =>
                    {
                        // Choosing only records the group; nothing runs until 启动 is pressed.
                        mOptGroup = t;
                        vOpt.Text = "操作：" + t.Key;
                    };
                    vOpts.Controls.Add(item);
                }
            }
            catch (Exception)
            {
                // On failure no operation buttons are listed, so 启动 can only report "请选择操作".
                Toast.Show("与主机断开连接");
            }
        }

        private void vStart_Click(object sender, EventArgs e)
        {
            // mOptGroup stays a default KeyValuePair until a group is tapped, so a null Value
            // means nothing is chosen.
            if (mOptGroup.Value == null)
            {
                Toast.Show("请选择操作");
                return;
            }
            try
            {
                // Branch Id 0 is sent when "无分路" is selected.
                int branchId = vBranch.SelectedIndex > 0 ? mBranchList[vBranch.SelectedIndex - 1].Id : 0;
                var err = LineApi.OptStart(mTank.Id, branchId, mOptGroup.Value);
                if (string.IsNullOrEmpty(err))
                {
                    // The label switches to the running text only when the master returns no
                    // error. An exception leaves it unchanged and shows nothing.
                    vOpt.Text = "运行：" + mOptGroup.Key;
                }
                else
                {
                    Toast.Show(err);
                }
            }
            catch (Exception)
            {
            }
        }

        private void vStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Stop sends only the tank Id; it does not depend on the chosen group or branch.
                var err = LineApi.OptStop(mTank.Id);
                if (string.IsNullOrEmpty(err))
                {
                    vOpt.Text = "已停止";
                }
                else
                {
                    Toast.Show(err);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
