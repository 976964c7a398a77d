/*
 * Implements an on-screen keypad form that edits either a number or a plain or masked text, and
 * hands the result out through Ok or TextOk. The caller sets it up with SetNum, SetPlace, SetMin,
 * SetMax, SetTextMode and SetControl before showing it; all of these except SetControl redraw
 * through updateView. The keypad buttons all edit the single string mText. vOk_Click raises Ok
 * only for a value inside the range and never closes the form itself.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Globalization;

namespace LineUI
{
    public partial class Key : Form
    {
        /// <summary>
        /// Text mode turns off the point and place rules and the range tip, and makes OK raise
        /// TextOk instead of Ok.
        /// </summary>
        bool mIsText;
        bool mIsPassword;
        /// <summary>
        /// True while mText still holds the value from SetNum, so that the first key press replaces
        /// it instead of appending to it.
        /// </summary>
        bool mIsFirst = true;
        string mText = string.Empty;
        /// <summary>
        /// Number of digits allowed after the point; at 0, the default, the point key is disabled
        /// in number mode.
        /// </summary>
        int mPlace;
        /// <summary>
        /// With these defaults any value from 0 upward passes OK; negative values fail unless
        /// SetMin lowers the bound.
        /// </summary>
        double mMax = double.MaxValue;
        double mMin;

        ///<summary>数字模式确定，值在最小值和最大值之间才触发</summary>
        public event Action<object, double> Ok;

        ///<summary>文本模式确定</summary>
        public event Action<object, string> TextOk;

        public Key()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.updateView();
        }

        ///<summary>初始数值，第一次按键时被替换</summary>
        public void SetNum(double num)
        {
            // The invariant culture keeps '.' as the separator, which matches the point checks in
            // vNum_Click and the invariant parse in vOk_Click.
            this.mText = num.ToString(CultureInfo.InvariantCulture);
            this.mIsFirst = true;
            this.updateView();
        }

        ///<summary>小数位数</summary>
        public void SetPlace(int place)
        {
            this.mPlace = place;
            this.updateView();
        }

        public void SetMax(double max)
        {
            this.mMax = max;
            this.updateView();
        }

        public void SetMin(double min)
        {
            this.mMin = min;
            this.updateView();
        }

        ///<summary>键盘显示在点击的控件下方</summary>
        public void SetControl(Control control)
        {
            if (control == null) return;
            Rectangle area = Screen.FromControl(control).WorkingArea;
            Point p = control.PointToScreen(new Point(0, control.Height));
            this.StartPosition = FormStartPosition.Manual;
            // Clamps the keypad inside the working area, for example with an area from 0 to 1024,
            // a width of 400 and a control at x 900, x becomes min(900, 624) = 624.
            this.Location = new Point(Math.Max(area.Left, Math.Min(p.X, area.Right - this.Width)),
                Math.Max(area.Top, Math.Min(p.Y, area.Bottom - this.Height)));
        }

        ///<summary>文本模式：isPassword 时输入显示为●</summary>
        public void SetTextMode(bool isText, bool isPassword, string text)
        {
            this.mIsText = isText;
            this.mIsPassword = isPassword;
            this.mText = text ?? string.Empty;
            // Existing text is kept, so the first key press appends to it.
            this.mIsFirst = false;
            this.updateView();
        }

        private void updateView()
        {
            // The point key is only usable in text mode or when decimal places are allowed.
            vDot.Enabled = mIsText || mPlace > 0;
            vTip.Text = mIsText ? string.Empty : string.Format("{0}~{1}", mMin, mMax);
            // Shows one ● for each character, so only the length is visible.
            vValue.Text = mIsPassword ? string.Empty.PadLeft(mText.Length, '●') : mText;
        }

        private void vNum_Click(object sender, EventArgs e)
        {
            // The button caption is the character appended, so the digit buttons and the point
            // button all share this handler.
            string key = ((Button)sender).Text;
            if (mIsFirst)
            {
                // The initial value goes on the first key press.
                mText = string.Empty;
                mIsFirst = false;
            }
            if (!mIsText)
            {
                // Numbers take one point and at most mPlace digits after it; a leading 0 is replaced.
                int dot = mText.IndexOf('.');
                // The point is refused when one is already present or the text is empty, so "0."
                // can be typed but ".5" cannot.
                if (key == "." && (dot >= 0 || mText.Length == 0)) return;
                // With mPlace 2, "3.1" gives 3 - 1 = 2, which is not over 2, so it becomes "3.14";
                // with "3.14" the result is 3 > 2, so further digits are refused.
                if (key != "." && dot >= 0 && mText.Length - dot > mPlace) return;
                // "0" followed by 5 gives "5", while "0" followed by the point gives "0.".
                if (mText == "0" && key != ".") mText = string.Empty;
            }
            mText += key;
            // Clears the red shown by an earlier failed OK.
            vTip.ForeColor = Color.White;
            updateView();
        }

        private void vBack_Click(object sender, EventArgs e)
        {
            // Ends the first-key state, so the next digit appends to what is left.
            mIsFirst = false;
            if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
            updateView();
        }

        private void vClear_Click(object sender, EventArgs e)
        {
            mIsFirst = false;
            mText = string.Empty;
            updateView();
        }

        private void vCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            if (mIsText)
            {
                // Text is passed on as typed, with no check.
                TextOk?.Invoke(this, mText);
                return;
            }
            double value;
            // Empty or unparsable text fails here in the same way as an out-of-range value.
            if (!double.TryParse(mText, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || value > mMax || value < mMin)
            {
                // Out of range: the range shows red and the keypad stays open.
                vTip.ForeColor = Color.Red;
                return;
            }
            Ok?.Invoke(this, value);
        }
    }
}
