/*
 * Card for one tank group that shows its meal status and whether meal and task are on or paused,
 * read from ApiManager.State. The Function button opens MealFunc for the group, and the Plan
 * button opens MealPlan with the group's context.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LineSlave.UI;
using LineUI;

namespace LineSlave.Controls
{
    /// <summary>
    /// 分餐卡片: one tank group's meal state and task; opens MealFunc and the group's MealPlan.
    /// </summary>
    public class MealCard : Card
    {
        private Label vStatus;
        private Label vTask;
        private Button vFunc;
        private Button vPlan;
        private int mGroupId;

        public MealCard() : base(new Size(300, 200), 15)
        {
            vStatus = newLabel(60, 36);
            vStatus.ForeColor = Color.DeepSkyBlue;
            vTask = newLabel(96, 36);
            vFunc = newButton("功能", 15);
            vPlan = newButton("计划", 155);
            vFunc.Click += vFunc_Click;
            vPlan.Click += vPlan_Click;
            Controls.AddRange(new Control[] { vFunc, vPlan });
        }

        private Button newButton(string text, int x)
        {
            return new Button
            {
                Text = text,
                Location = new Point(x, 142),
                Size = new Size(130, 42),
                BackgroundImage = Properties.Resources.btn,
                BackgroundImageLayout = ImageLayout.Stretch,
                FlatStyle = FlatStyle.Flat,
                UseVisualStyleBackColor = false
            };
        }

        public void UpdateView(int tankGroupId)
        {
            mGroupId = tankGroupId;
            // Reads the host state polled by ApiManager; mGroupId is kept so the buttons open the
            // group last shown.
            var context = ApiManager.State.Meal.Contexts[tankGroupId];
            var task = ApiManager.State.Meal.Tasks[tankGroupId];
            vTitle.Text = string.Format("分餐{0}", context.TankGroupNo);
            vStatus.Text = "状态：" + ViewHelper.GetMealStatus(context.Status);
            vTask.Text = string.Format("分餐：{0}  任务：{1}", task.IsMeal ? "开启" : "关闭", task.IsSuspend ? "暂停" : "运行");
        }

        private void vFunc_Click(object sender, EventArgs e)
        {
            // Opens a modal dialog for the stored group and disposes it when the dialog closes.
            using var func = new MealFunc(mGroupId);
            func.ShowDialog();
        }

        private void vPlan_Click(object sender, EventArgs e)
        {
            // Any exception while building or showing the plan dialog is ignored, so the card
            // stays usable.
            try
            {
                using var plan = new MealPlan();
                plan.SetContext(ApiManager.State.Meal.Contexts[mGroupId]);
                // Shown modally with the card's form as owner.
                plan.ShowDialog(FindForm());
            }
            catch (Exception)
            {
            }
        }
    }
}
