/*
 * Card that shows one branch: its number, branch group and tank group in the title, and below that
 * its field count, total head count and age in days.
 */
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
    public class BranchCard : Card
    {
        private Label vInfo;

        public BranchCard() : base(new Size(600, 126), 12)
        {
            vInfo = newLabel(66, 40);
        }

        public void UpdateView(BranchModel branch)
        {
            vTitle.Text = string.Format("{0}号分路  分路组{1}  搅拌组{2}", branch.No, branch.Group.No, branch.Group.TankGroupNo);
            // Head count is the sum of Num over FieldList, and age comes from Birthday through
            // BranchData.GetDay.
            vInfo.Text = string.Format("料口：{0}  头数：{1}  日龄：{2}", branch.FieldList.Count, branch.FieldList.Sum(t => t.Num), BranchData.GetDay(branch.Birthday));
        }
    }
}
