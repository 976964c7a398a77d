/*
 * A borderless, screen-centred dialog that reads the stored setting password on Load and takes the
 * entry through a modal Key keyboard opened from the password label. It raises Ok only when the
 * entry equals the stored value, a wrong entry does nothing, and vClose closes the dialog without
 * raising Ok.
 */
using System;
using System.Windows.Forms;
using LineUI;

namespace LineSlave.UI
{
    public partial class Password : Form
    {
        public Password()
        {
            InitializeComponent();
            this.initView();
        }

        private void initView()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        string mPwd;
        string mInput = string.Empty;

        private void vOk_Click(object sender, EventArgs e)
        {
            // mPwd is filled in Password_Load, so this comparison is meaningful only once the form
            // has loaded.
            if (this.mInput == this.mPwd)
            {
                this.Ok?.Invoke();
            }
        }

        public event Action Ok;

        private void vPassword_Click(object sender, EventArgs e)
        {
            using Key key = new Key();
            key.SetControl(sender as Control);
            key.SetTextMode(true, true, string.Empty);
            key.TextOk += (w, t) =>
            {
                this.mInput = t;
                // The label shows one dot per character. The entry itself is kept only in mInput.
                this.vPassword.Text = string.Empty.PadLeft(this.mInput.Length, '●');
                key.Close();
            };
            key.ShowDialog();
        }

        private void vClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Password_Load(object sender, EventArgs e)
        {
            this.mPwd = LineData.ConfigData.GetOne(LineData.ConfigData.SETTING_PWD);
        }
    }
}
