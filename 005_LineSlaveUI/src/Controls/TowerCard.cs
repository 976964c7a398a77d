using System.Drawing;
using System.Windows.Forms;
using LineData;
using LineData.Models;

namespace LineSlave.Controls
{
    /// <summary>
    /// 摘格罐卡片: tower No, open or closed, weight.
    /// </summary>
    public class TowerCard : UserControl
    {
        private Label vTitle;
        private Label vWeight;
        private Label vStatus;

        public TowerCard()
        {
            BackColor = Color.Transparent;
            BackgroundImage = Properties.Resources.mbg3;
            BackgroundImageLayout = ImageLayout.Stretch;
            Margin = new Padding(10);
            Size = new Size(300, 200);
            Font = new Font("微软雅黑", 15F);
            ForeColor = Color.White;
            vTitle = new Label { Location = new Point(15, 15), Size = new Size(270, 40), Font = new Font("微软雅黑", 18F) };
            vWeight = new Label { Location = new Point(15, 80), Size = new Size(270, 40) };
            vStatus = new Label { Location = new Point(15, 140), Size = new Size(270, 40), ForeColor = Color.DeepSkyBlue };
            Controls.AddRange(new Control[] { vTitle, vWeight, vStatus });
        }

        public void UpdateView(TowerModel tower)
        {
            vTitle.Text = string.Format("{0}号塔", tower.No);
            vWeight.Text = string.Format("重量：{0:f2}KG", tower.LastWeight);
            vStatus.Text = tower.Status == TowerData.STATUS_OPEN ? "状态：启用" : "状态：停用";
        }
    }
}
