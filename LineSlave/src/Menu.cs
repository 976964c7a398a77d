/*
 * Shows a grid of tile panels, and each click raises ChangePage with a freshly built page for the
 * host to display. The settings tile opens its page only after a Password dialog raises Ok. The
 * hidden exit tile appears after repeated clicks on the empty background, and it asks for
 * confirmation through a Choose dialog before ending the application.
 */
using System;
using System.Windows.Forms;
using LineUI;

namespace LineSlave.UI
{
    public partial class Menu : UserControl
    {
        /// <summary>
        /// Number of background clicks needed beyond the first to reveal the exit tile; see
        /// vContent_Click.
        /// </summary>
        const int EXIT_NUM = 3;


        public Menu()
        {
            InitializeComponent();
        }

        public event Action<UserControl> ChangePage;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Sets WS_EX_COMPOSITED so the control and its child panels are painted
                // double-buffered.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void Menu_Load(object sender, EventArgs e)
        {
            
        }

        private void vHome_Click(object sender, EventArgs e)
        {
            this.ChangePage?.Invoke(new MealRun());
        }

        private void vMeal_Click(object sender, EventArgs e)
        {
            this.ChangePage?.Invoke(new MealV2());
        }

        private void vPigpen_Click(object sender, EventArgs e)
        {
            this.ChangePage?.Invoke(new PigpenV2());
        }

        private void vFeed_Click(object sender, EventArgs e)
        {
            this.ChangePage?.Invoke(new FeedV2());
        }

        private void vHistory_Click(object sender, EventArgs e)
        {
            this.ChangePage?.Invoke(new HistoryV2());
        }

        private void vStatic_Click(object sender, EventArgs e)
        {

        }

        private void vSetting_Click(object sender, EventArgs e)
        {
            // The Ok handler only records success and closes the dialog, and the page change waits
            // until ShowDialog returns. Closing the dialog without a match leaves the menu
            // unchanged.
            bool open = false;
            using Password pwd = new Password();
            pwd.Ok += () =>
            {
                open = true;
                pwd.Close();
            };
            pwd.ShowDialog();
            if (open)
            {
                this.ChangePage?.Invoke(new SysConfig());
            }

        }

        public void SetSetting(bool visible)
        {
            this.vSetting.Visible = visible;
        }

        public void CloseExit()
        {
            this.vExit.Visible = false;
        }

        int mExitNum = 1;
        /// <summary>
        /// The counter starts at 1, so three clicks raise it to 4. The fourth click passes the &gt;
        /// 3 test and shows vExit, and the reset and increment leave the counter at 1, so every
        /// later cycle also takes four clicks.
        /// </summary>
        private void vContent_Click(object sender, EventArgs e)
        {
            if (this.mExitNum > EXIT_NUM)
            {
                this.mExitNum = 0;
                this.vExit.Visible = true;
            }
            this.mExitNum++;
        }

        private void vExit_Click(object sender, EventArgs e)
        {
            // Exit runs after the dialog's own loop has ended: under Mono, Exit from inside that loop ends only it and
            // leaves Application.Run waiting.
            bool exit = false;
            using Choose choose = new Choose();
            choose.SetMessage("关闭系统？");
            choose.OK += () =>
            {
                exit = true;
                choose.Close();
            };
            choose.ShowDialog(); 
            if (exit)
            {
                try
                {
                    Application.Exit();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
