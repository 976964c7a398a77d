using System.Drawing;
using System.Windows.Forms;
using LineData;
using LineData.Models;

namespace LineSlave.Controls
{
    /// <summary>
    /// 摘格罐卡片: tower No, open or closed, weight.
    /// </summary>
    public class TowerCard : Card
    {
        private Label vWeight;
        private Label vStatus;

        public TowerCard() : base(new Size(300, 200), 15)
        {
            vWeight = newLabel(80, 40);
            vStatus = newLabel(140, 40);
            vStatus.ForeColor = Color.DeepSkyBlue;
        }

        /// <summary>
        /// Unlike TankCard, this card keeps no model and raises nothing on a tap.
        /// </summary>
        public void UpdateView(TowerModel tower)
        {
            vTitle.Text = string.Format("{0}号塔", tower.No);
            vWeight.Text = string.Format("重量：{0:f2}KG", tower.LastWeight);
            // Any status other than STATUS_OPEN shows as 停用.
            vStatus.Text = tower.Status == TowerData.STATUS_OPEN ? "状态：启用" : "状态：停用";
        }
    }
}
