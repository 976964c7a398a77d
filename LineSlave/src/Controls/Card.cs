/*
 * Base control that gives every card its background, size, fonts and title label, and a helper
 * that adds full-width text rows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LineSlave.Controls
{
    /// <summary>
    /// 卡片的共同外观: background, size, font and the title line.
    /// </summary>
    public class Card : UserControl
    {
        protected Label vTitle;

        protected Card(Size size, int titleTop)
        {
            BackColor = Color.Transparent;
            BackgroundImage = Properties.Resources.mbg3;
            BackgroundImageLayout = ImageLayout.Stretch;
            Margin = new Padding(10);
            Size = size;
            Font = new Font("微软雅黑", 15F);
            ForeColor = Color.White;
            // Size is set before newLabel runs, because the label width is taken from Width at
            // creation.
            vTitle = newLabel(titleTop, 40);
            vTitle.Font = new Font("微软雅黑", 18F);
        }

        /// <summary>
        /// 一行文字, across the card
        /// </summary>
        protected Label newLabel(int top, int height)
        {
            // Each label starts 15 px from the left edge and is 30 px narrower than the card,
            // leaving a 15 px margin on each side; it does not follow later resizes.
            var label = new Label { Location = new Point(15, top), Size = new Size(Width - 30, height) };
            Controls.Add(label);
            return label;
        }
    }
}
