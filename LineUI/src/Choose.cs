using System.Windows.Forms;
using System;

namespace LineUI
{
    public partial class Choose : Form
    {
        ///<summary>点击确定；由调用方关闭对话框</summary>
        public event Action OK;

        public Choose()
        {
            InitializeComponent();
            // Set after InitializeComponent so the dialog opens centred on the screen.
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        public void SetMessage(string message)
        {
            vMessage.Text = message;
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            OK?.Invoke();
        }

        private void vCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without raising OK.
            this.Close();
        }
    }
}
