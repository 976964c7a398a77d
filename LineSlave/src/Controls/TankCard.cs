using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LineData.Models;
using LineUI;

namespace LineSlave.Controls
{
    /// <summary>
    /// 罐卡片: tank No, weight and the status of its job; a tap raises OpenFunc with the tank.
    /// </summary>
    public class TankCard : Card
    {
        private Label vWeight;
        private Label vStatus;
        private TankModel mTank;

        public event Action<TankModel> OpenFunc;

        public TankCard() : base(new Size(300, 200), 15)
        {
            vWeight = newLabel(80, 40);
            vStatus = newLabel(140, 40);
            vStatus.ForeColor = Color.DeepSkyBlue;
            // Only children present at this point forward taps to the card, so a tap on the title
            // or either label also opens the tank; a control added later will not.
            foreach (Control item in Controls)
            {
                item.Click += card_Click;
            }
            Click += card_Click;
        }

        public void UpdateView(TankModel tank)
        {
            mTank = tank;
            vTitle.Text = string.Format("{0}号罐", tank.No);
            vWeight.Text = string.Format("重量：{0:f2}KG", tank.LastWeight);
            vStatus.Text = "状态：";
            LineMeal.MealContext context;
            if (ApiManager.State.Meal.Contexts.TryGetValue(tank.GroupId, out context))
            {
                // The first job whose tank, reached through TankIndex, has this tank's Id wins.
                // With no context for the group, or no such job, the label stays at the bare
                // "状态：".
                var job = context.JobList.FirstOrDefault(t => context.TankList[t.TankIndex].Id == tank.Id);
                if (job != null)
                {
                    vStatus.Text = "状态：" + ViewHelper.GetTankStatus(job.Status);
                }
            }
        }

        private void card_Click(object sender, EventArgs e)
        {
            // Taps before the first UpdateView are ignored, because no tank is known yet.
            if (mTank != null)
            {
                OpenFunc?.Invoke(mTank);
            }
        }
    }
}
