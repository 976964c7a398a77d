/*
 * Shows one button whose text is the key of a key/value pair, sizes its background art to that
 * text, and passes the whole pair to BtnClicked when clicked. Before SetOptGroup runs, clicks pass
 * the default pair.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace LineUI
{
    public partial class OptGroupItem : UserControl
    {
        KeyValuePair<string, string> mOptGroup;
        /// <summary>
        /// This is a plain delegate field, not an event, so assigning to it replaces any earlier
        /// handler. While it is null, clicks do nothing.
        /// </summary>
        public Action<KeyValuePair<string, string>> BtnClicked;

        public OptGroupItem()
        {
            InitializeComponent();
        }

        public void SetOptGroup(KeyValuePair<string, string> optGroup)
        {
            this.mOptGroup = optGroup;
            vOpt.Text = mOptGroup.Key;
            // Wider art goes with longer labels: up to three characters use btn3, four use btn4,
            // and five or more use btn5.
            if (vOpt.Text.Length <= 2)
            {
                vOpt.BackgroundImage = Properties.Resources.btn3;
            }
            else if (vOpt.Text.Length <= 3)
            {
                vOpt.BackgroundImage = Properties.Resources.btn3;
            }
            else if (vOpt.Text.Length <= 4)
            {
                vOpt.BackgroundImage = Properties.Resources.btn4;
            }
            else
            {
                vOpt.BackgroundImage = Properties.Resources.btn5;
            }
        }

        private void vOpt_Click(object sender, EventArgs e)
        {
            if (BtnClicked != null) BtnClicked(mOptGroup);
        }
    }
}
