/*
 * Shows a borderless message window centred on screen that closes itself about 1.5 seconds after
 * loading. The static Show builds, fills and shows one without blocking the caller.
 */
using System.Windows.Forms;
using System;

namespace LineUI
{
    public partial class Toast : Form
    {
        public Toast()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        public void SetMessage(string message)
        {
            vMessage.Text = message;
        }

        ///<summary>界面上显示一个警告</summary>
        public static void Show(string message)
        {
            Toast alert = new Toast();
            alert.SetMessage(message);
            alert.Show();
        }

        private void Toast_Load(object sender, EventArgs e)
        {
            // The timer is created on Load, so the countdown starts when the window first appears
            // rather than when it is constructed.
            Timer timer1 = new Timer {Interval = 1500};
            timer1.Tick += new EventHandler(Timer_Tick);
            timer1.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // One tick is enough: the timer is disposed, so it stops and no longer holds the form.
            ((Timer)sender).Dispose();
            this.Close();
        }
    }
}
