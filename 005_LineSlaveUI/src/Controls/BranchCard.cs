using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LineData;
using LineData.Models;

namespace LineSlave.Controls
{
    /// <summary>
    /// 分路卡片: branch No, its group, pens, heads and age.
    /// </summary>
    public class BranchCard : UserControl
    {
        private Label vTitle;
        private Label vInfo;

        public BranchCard()
        {
            BackColor = Color.Transparent;
            BackgroundImage = Properties.Resources.mbg3;
            BackgroundImageLayout = ImageLayout.Stretch;
            Margin = new Padding(10);
            Size = new Size(600, 126);
            Font = new Font("微软雅黑", 15F);
            ForeColor = Color.White;
            vTitle = new Label { Location = new Point(15, 12), Size = new Size(570, 40), Font = new Font("微软雅黑", 18F) };
            vInfo = new Label { Location = new Point(15, 66), Size = new Size(570, 40) };
            Controls.AddRange(new Control[] { vTitle, vInfo });
        }

        public void UpdateView(BranchModel branch)
        {
            vTitle.Text = string.Format("{0}号分路  分路组{1}  搅拌组{2}", branch.No, branch.Group.No, branch.Group.TankGroupNo);
            vInfo.Text = string.Format("料口：{0}  头数：{1}  日龄：{2}", branch.FieldList.Count, branch.FieldList.Sum(t => t.Num), BranchData.GetDay(branch.Birthday));
        }
    }
}
