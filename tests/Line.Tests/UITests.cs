/*
 * Checks LineUI's ViewHelper text and address conversions directly, and drives the OptGroupItem,
 * Key, Choose and Toast forms by showing them and calling PerformClick on their named child
 * buttons. Each test owns its controls through using blocks, except the toast, which disposes
 * itself. The toast check is split across a non-inlined helper, so only a WeakReference survives
 * to the forced garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LineAuto;
using LineMeal;
using LineUI;
using Xunit;

namespace Line.Tests
{
    /// <summary>
    /// LineUI under a display (Xvfb, DISPLAY=:99): forms are shown for real and their buttons clicked.
    /// </summary>
    public class UITests
    {
        /// <summary>
        /// The child is looked up by Name, so a renamed button in the designer fails here as an
        /// exception rather than an assertion.
        /// </summary>
        static void Click(Control form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
        }

        [Fact]
        public void ViewHelperLabels()
        {
            Assert.Equal("加水", ViewHelper.GetTankStatus(TankStatus.Water));
            Assert.Equal("喂水", ViewHelper.GetMealStatus(MealStatus.Water));
            Assert.Equal("饲喂清洗", ViewHelper.GetAutoName(AutoKind.Test));
            Assert.Equal("输送", ViewHelper.GetAutoMakeFerment(MakeFermentStep.Transport));
            Assert.Equal("开始", ViewHelper.GetAutoCleanOut(CleanOutStep.Start));
            Assert.Equal("休整", ViewHelper.GetAutoTest(TestStep.Sleep));
            Assert.Equal("回水推", ViewHelper.GetOutStyle(OutStyle.Ascent));
            // A status with no label gives an empty string, not an exception.
            Assert.Equal("", ViewHelper.GetTankStatus(TankStatus.WashPipe));
        }

        [Fact]
        public void HighLowAndAddress()
        {
            Assert.Equal("高", ViewHelper.GetHighLow(true, true));
            Assert.Equal("高[异常]", ViewHelper.GetHighLow(true, false));
            Assert.Equal("中", ViewHelper.GetHighLow(false, true));
            Assert.Equal("低", ViewHelper.GetHighLow(false, false));

            // 1029 is 4*256+5, so the text pairs the high byte 04 with the low byte 05.
            Assert.Equal("0405", ViewHelper.AddrToText(1029));
            // Parsing gives the int 405, and NumToAddr must turn those digits back into 1029.
            Assert.Equal(1029, ViewHelper.NumToAddr(int.Parse(ViewHelper.AddrToText(1029))));
        }

        [Fact]
        public void OptGroupItemImageAndClick()
        {
            // The placeholders differ in width: btn3 62, btn4 80, btn5 98.
            var widths = new List<int>();
            KeyValuePair<string, string> clicked = default(KeyValuePair<string, string>);
            using (var form = new Form())
            {
                foreach (var name in new[] { "加水", "搅拌罐", "清洗管道", "回水搅拌罐" })
                {
                    var item = new OptGroupItem();
                    // The value records the name length, so the four-character third name carries
                    // OP-4.
                    item.SetOptGroup(new KeyValuePair<string, string>(name, "OP-" + name.Length));
                    item.BtnClicked = p => clicked = p;
                    form.Controls.Add(item);
                    // The item's first child is the button whose placeholder image width shows
                    // which size was picked.
                    widths.Add(item.Controls[0].BackgroundImage.Width);
                }
                form.Show();
                ((Button)form.Controls[2].Controls[0]).PerformClick();
            }
            // Names of two and three characters both get the narrowest image.
            Assert.Equal(new[] { 62, 62, 80, 98 }, widths);
            // form.Controls[2] is the third item added, and its click hands back exactly the pair
            // it was given.
            Assert.Equal(new KeyValuePair<string, string>("清洗管道", "OP-4"), clicked);
        }

        [Fact]
        public void KeyRefusesAboveMax()
        {
            var values = new List<double>();
            using (var key = new Key())
            {
                key.SetNum(0);
                key.SetPlace(0);
                key.SetMax(10000);
                key.SetMin(0);
                key.Ok += (s, v) => values.Add(v);
                key.Show();
                // The digits build 20000, which is above the max of 10000, so OK must raise
                // nothing.
                foreach (var n in "20000") Click(key, "vNum" + n);
                Click(key, "vOk");
                Assert.Empty(values);

                // Back drops the last digit and leaves 2000, which is within range and raised
                // once.
                Click(key, "vBack");
                Click(key, "vOk");
                Assert.Equal(new[] { 2000.0 }, values);
            }
        }

        [Fact]
        public void KeyTextMode()
        {
            string text = null;
            using (var key = new Key())
            {
                key.SetTextMode(true, true, string.Empty);
                key.TextOk += (s, t) => text = t;
                key.Show();
                foreach (var n in "0625") Click(key, "vNum" + n);
                // Each digit shows as a dot, while TextOk still receives the raw text with its
                // leading zero.
                Assert.Equal("●●●●", key.Controls["vValue"].Text);
                Click(key, "vOk");
            }
            Assert.Equal("0625", text);
        }

        [Fact]
        public void ChooseOkOnlyOnConfirm()
        {
            int ok = 0;
            using (var ch = new Choose())
            {
                ch.SetMessage("确定重置？");
                ch.OK += () => ok++;
                ch.Show();
                // Cancel only hides the dialog and leaves the counter at zero.
                Click(ch, "vCancel");
                Assert.Equal(0, ok);
                Assert.False(ch.Visible);
            }
            // The counter is shared across both dialogs, so a count of 1 proves only the confirm
            // raised OK.
            using (var ch = new Choose())
            {
                ch.OK += () => ok++;
                ch.Show();
                Click(ch, "vOk");
                Assert.Equal(1, ok);
            }
        }

        [Fact]
        public void ToastClosesItselfAndLetsGo()
        {
            var toast = showToast();
            // its timer is gone with it, so nothing holds the closed toast
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(toast.IsAlive);
        }

        /// <summary>
        /// Without inlining, the strong local ends with this frame, so after the return only the
        /// weak reference remains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference showToast()
        {
            Toast.Show("保存成功");
            Form toast = null;
            // Toast.Show returns nothing, so the open toast is found through
            // Application.OpenForms.
            foreach (Form f in Application.OpenForms) if (f is Toast) toast = f;
            Assert.NotNull(toast);
            var sw = Stopwatch.StartNew();
            while (!toast.IsDisposed && sw.ElapsedMilliseconds < 5000) Application.DoEvents();
            Assert.True(toast.IsDisposed);
            // Pumping messages lets the toast's timer dispose it, which must take at least a
            // second and less than five.
            Assert.InRange(sw.ElapsedMilliseconds, 1000, 5000);
            return new WeakReference(toast);
        }
    }
}
