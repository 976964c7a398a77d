using System;
using System.Drawing;
using System.Windows.Forms;

namespace LineSlave.Controls
{
    /// <summary>
    /// 选择按钮: a click raises Changing; unless a handler set IsHandle, it then flips IsChecked and
    /// raises Changed. Setting IsChecked in code only changes the image.
    /// </summary>
    public class CheckButton : Button
    {
        private bool mIsChecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return mIsChecked; }
            set
            {
                mIsChecked = value;
                // The designer may set IsChecked before the images; the image it set stays then.
                var img = value ? CheckedImg : UncheckedImg;
                if (img != null)
                {
                    BackgroundImage = img;
                }
            }
        }

        /// <summary>
        /// 是否拦截: set by a Changing handler to cancel the change
        /// </summary>
        public bool IsHandle { get; set; }

        public Image CheckedImg { get; set; }

        public Image UncheckedImg { get; set; }

        public event EventHandler Changing;

        public event EventHandler Changed;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Changing?.Invoke(this, EventArgs.Empty);
            if (IsHandle)
            {
                return;
            }
            IsChecked = !IsChecked;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
