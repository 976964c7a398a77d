/*
 * Runs the main full-screen window. A 200 ms timer polls ApiManager to refresh the clock, the
 * connection icon, the work-mode text and a blinking fault flag. Pages are swapped into the
 * content panel through ChangePage; the Menu page is created once in Main_Load and reused. Clicks
 * on the clock and logo act as hidden counters that toggle settings or launch remote.exe. Closing
 * the form disposes the timer, stops ApiManager and exits the application.
 */
using System;
using System.Windows.Forms;
using LineSlave.Properties;

namespace LineSlave.UI
{
    public partial class MainV2 : HZH_Controls.Forms.FrmBase
    {
        #region 版本
        public const string VERSION = "3.7.9";
        private Timer mTimer;
        private Menu vMenu;
        #endregion

        #region 报警
        /// <summary>
        /// The flag toggles on the first 200 ms tick after more than 1000 ms have passed, so it
        /// blinks about every five or six ticks.
        /// </summary>
        private const int TIP_GAP = 1000; //ms
        private DateTime mTipTime;
        #endregion

        #region 控制面板
        private const int REMOTE_NUM = 5;
        /// <summary>
        /// Counts logo clicks; the sixth click pushes it past REMOTE_NUM, launches remote.exe and
        /// resets it to 0.
        /// </summary>
        private int mRemote;
        #endregion

        #region 设置验证
        private const int SETTING_SECOND = 1200;  //超时间隔，单位秒
        private const int SETTING_NUM = 5;   //开启块捷键点击次数
        private const int SETTING_CLOSE = 10;  //关闭快捷键点击次数
        /// <summary>
        /// Shared by vTime_Click, which counts clicks, and MTimer_Tick, which resets it to 0 when
        /// the settings timeout expires.
        /// </summary>
        private int mNum;
        private DateTime mSettingTime;
        #endregion

        public MainV2()
        {
            InitializeComponent();

            initView();
        }

        private void initView()
        {
            IsFullSize = true;
        }

        private void Main_Load(object sender, EventArgs e)
        {
            mSettingTime = DateTime.Now;
            mTipTime = DateTime.Now;
            // vMenu must exist before the first ChangePage, which compares panel children against
            // it.
            vMenu = new Menu();
            vMenu.ChangePage += ChangePage;
            ChangePage(new MealRun());
            vVersion.Text = VERSION;

            mTimer = new Timer();
            mTimer.Interval = 200;
            mTimer.Tick += MTimer_Tick;
            mTimer.Start();
        }

        private void MTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                vTime.Text = DateTime.Now.ToString("HH:mm:ss");
                if (ApiManager.IsConnected == false)
                {
                    // Returns before any ApiManager.State read, so vNet keeps whatever image it
                    // last showed.
                    vErrorFlag.Visible = false;
                    vWorkMode.Text = "未连接主机";
                    vMainVersion.Text = "";
                    return;
                }

                vMainVersion.Text = ApiManager.State.Version;
                vNet.BackgroundImage = ApiManager.State.Net.IsLogin ? Resources.connect : Resources.disconnect;
                // Hidden settings stay unlocked only while the tap count is at least SETTING_NUM;
                // after SETTING_SECOND (1200 s, 20 minutes) from the last unlocking tap they
                // relock.
                if (mNum >= SETTING_NUM)
                {
                    if ((DateTime.Now - mSettingTime).TotalSeconds > SETTING_SECOND)
                    {
                        mNum = 0;
                        vMenu.SetSetting(false);
                    }
                }
                // With device debug on, test water off and registered, this yields "[设备调试模式]";
                // with none of them it is empty.
                vWorkMode.Text = string.Format("{0}{1}{2}", ApiManager.State.Device.IsDebug ? "[设备调试模式]" : "", ApiManager.State.Meal.IsTestWater ? "[试水模式]" : "", ApiManager.State.IsRegister ? "" : "[未注册]");
                vErrorClose.Visible = ApiManager.State.ErrorLight.IsOpen;
                freshError();
            }
            catch (Exception ex)
            {
            }
        }

        private void freshError()
        {
            if (ApiManager.State.Device.IsFault == false && ApiManager.State.Meal.HasFault == false)
            {
                vErrorFlag.Visible = false;
                return;
            }

            // mTipTime is also reset in Main_Load, so the first toggle comes at least one gap
            // after loading.
            if ((DateTime.Now - mTipTime).TotalMilliseconds > TIP_GAP)
            {
                vErrorFlag.Visible = !vErrorFlag.Visible;
                mTipTime = DateTime.Now;
            }
        }

        private void ChangePage(UserControl uc)
        {
            uc.Dock = DockStyle.Fill;
            // The reused menu is only closed, not disposed, so vMain_Click can add the same
            // instance again; every other page is disposed here.
            foreach (UserControl item in vContent.Controls)
            {
                if (item != vMenu)
                {
                    item.Dispose();
                }
                else
                {
                    vMenu.CloseExit();
                }
            }
            vContent.Controls.Clear();
            if (uc != null)
            {
                uc.BackColor = System.Drawing.Color.Transparent;
                vContent.Controls.Add(uc);
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer is disposed before ApiManager.Stop so no later tick polls a stopped
            // ApiManager.
            mTimer.Dispose();
            ApiManager.Stop();
            Application.Exit();
        }

        private void vMain_Click(object sender, EventArgs e)
        {
            ChangePage(vMenu);
        }

        private void vErrorFlag_Click(object sender, EventArgs e)
        {
            using Tip tip = new Tip();
            tip.ShowDialog();
        }

        private void vLogo_Click(object sender, EventArgs e)
        {
            try
            {
                mRemote++;
                if (mRemote > REMOTE_NUM)
                {
                    mRemote = 0;
                    System.Diagnostics.Process.Start("remote.exe");
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void vTime_Click(object sender, EventArgs e)
        {

            // Clicks one to four do nothing; clicks five to nine each unlock settings and restart
            // the timeout; the tenth locks them and resets the count.
            mNum++;
            if (mNum >= SETTING_CLOSE)
            {
                mNum = 0;
                vMenu.SetSetting(false);
                return;
            }

            if (mNum >= SETTING_NUM)
            {
                mSettingTime = DateTime.Now;
                vMenu.SetSetting(true);
            }
        }

        private void vErrorClose_Click(object sender, EventArgs e)
        {
            try
            {
                LineApi.ErrorClose();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
