// Stand-in for HZH_Controls.Forms.FrmBase (the HZH_Controls library is not to be had here): only IsFullSize, which MainV2 uses.
using System;
using System.Windows.Forms;

namespace HZH_Controls.Forms
{
    public class FrmBase : Form
    {
        /// <summary>
        /// 是否全屏
        /// </summary>
        public bool IsFullSize { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            if (IsFullSize)
            {
                FormBorderStyle = FormBorderStyle.None;
                Bounds = Screen.PrimaryScreen.Bounds;
            }
            base.OnLoad(e);
        }
    }
}
