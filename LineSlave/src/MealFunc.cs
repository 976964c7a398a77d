/*
 * Shows and controls the meal task of one group, where mGroupId indexes both
 * ApiManager.State.Meal.Tasks and Contexts. A WinForms timer started in Load calls freshView every
 * 200 ms, which copies the group's state into the title, the suspend label and button, and the run
 * label and checkbox, and closes the form once the connection is lost. The suspend button and the
 * run checkbox send commands through LineApi and show any returned error text as a toast. The
 * Changing handler asks for confirmation and Changed sends the checkbox's IsChecked, while
 * FormClosed stops the timer.
 */
using LineData;
using LineModel;
using LineSlave.Controls;
using LineUI;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using LineMeal;

namespace LineSlave.UI
{
    public partial class MealFunc : Form
    {
        /// <summary>
        /// Key used for both the task and the context lookups, and passed to every LineApi call.
        /// </summary>
        private int mGroupId;

        public MealFunc(int groupId)
        {
            mGroupId = groupId;
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
        }

        #region 窗体鼠标移动
        System.Windows.Forms.Timer mTimer;
        /// <summary>
        /// Starts a drag of the borderless form from the top panel, storing the negated click point
        /// so later moves keep the same grab offset.
        /// </summary>
        private void _MouseDown(object sender, MouseEventArgs e)
        {
            // A maximized window is not moved; clearing the flag also stops any drag left over
            // from before.
            if (WindowState == FormWindowState.Maximized)
            {
                isDragging = false;
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                mouseLocation = new Point(-e.X, -e.Y);
                isDragging = true;
            }
        }
        /// <summary>
        /// Example: grabbing at (30,10) with the cursor at screen (500,300) puts the form's
        /// location at (470,290).
        /// </summary>
        private void _MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseLocation.X, mouseLocation.Y);
                Location = mousePos;
            }
        }
        private void _MouseUp(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                isDragging = false;
            }
        }
        Point mouseLocation;  //鼠标的初始位置    
        bool isDragging;      //是否处于拖拽状态       
        #endregion

        private void vClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on the UI thread from the timer tick, so it sets control properties directly.
        /// </summary>
        private void freshView()
        {
            try
            {
                // Closing here also fires FormClosed, which stops the timer, so the toast appears
                // once.
                if (!ApiManager.IsConnected)
                {
                    Toast.Show("与主机断开连接");
                    Close();
                    return;
                }

                // Any exception thrown here or below, for example when no entry exists for
                // mGroupId, is caught and leaves the controls unchanged until the next tick.
                var task = ApiManager.State.Meal.Tasks[mGroupId];
                var context = ApiManager.State.Meal.Contexts[mGroupId];

                vTitle.Text = string.Format("分餐{0}", context.TankGroupNo);
                vMealSuspendStatus.Text = string.Format("分餐任务：{0}", task.IsSuspend ? "暂停" : "运行");
                vMealSuspend.Text = task.IsSuspend ? "继续" : "暂停";

                if (task.IsMeal)
                {
                    vMealRunStatus.Text = "开启";
                    vMealRunStatus.BackColor = Color.LightSeaGreen;
                    vMealRun.IsChecked = true;
                }
                else
                {
                    vMealRunStatus.Text = "关闭";
                    vMealRunStatus.BackColor = Color.Red;
                    vMealRun.IsChecked = false;
                }

            }
            catch (Exception)
            {
            }
        }

        private void MealFunc_Load(object sender, EventArgs e)
        {
            mTimer = new System.Windows.Forms.Timer();
            mTimer.Interval = 200;
            mTimer.Tick += MTimer_Tick;

            mTimer.Start();
        }

        private void MTimer_Tick(object sender, EventArgs e)
        {
            freshView();
        }

        private void vMealSuspend_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ApiManager.IsConnected)
                {
                    return;
                }

                // No pause or resume flag is passed; the button caption comes from task.IsSuspend
                // on each refresh.
                var err = LineApi.MealSuspend(mGroupId);
                // A null or empty string means the call succeeded; any other text is shown as the
                // reason.
                if (!string.IsNullOrEmpty(err))
                {
                    Toast.Show(err);
                }
            }
            catch (Exception)
            {
                // Every exception from the call is reported as a lost connection.
                Toast.Show("与主机断开连接");
            }
        }

        private void vMealRun_Changed(object sender, EventArgs e)
        {
            try
            {
                // Sends the checkbox's IsChecked at the moment Changed is raised, so the request
                // follows the checkbox's current state.
                var err = LineApi.MealRun(vMealRun.IsChecked, mGroupId);
                if (!string.IsNullOrEmpty(err))
                {
                    Toast.Show(err);
                }
            }
            catch
            {
                Toast.Show("与主机断开连接");
            }

        }

        private void vMealRun_Changing(object sender, EventArgs e)
        {
            using Choose dialog = new Choose();
            // IsHandle is set before the prompt and cleared only in the OK handler, so closing the
            // dialog any other way leaves it true.
            vMealRun.IsHandle = true;
            if (vMealRun.IsChecked)
            {
                dialog.SetMessage("停止分餐?停止后将重置分餐任务！");
            }
            else
            {
                dialog.SetMessage("启动分餐?");
            }
            dialog.OK += () =>
            {
                vMealRun.IsHandle = false;
                dialog.Close();
            };

            dialog.ShowDialog();
        }

        private void MealFunc_FormClosed(object sender, FormClosedEventArgs e)
        {
            // mTimer exists only after Load has run.
            mTimer.Stop();
        }
    }
}
