/*
 * Shows per-day feed amounts as a grid beside a chart, both filled from one LineApi.GetFeedList
 * result when the control loads. Clicking a weight cell opens a numeric keypad, and an entered
 * value goes to LineApi.FeedUpdate; only when that returns no error text are the cell and the
 * matching chart point changed in place. The reset button asks for confirmation, calls
 * LineApi.FeedDefault and then reloads grid and chart. Any exception in these handlers is shown as
 * a lost-connection toast.
 */
using LineData.Models;
using LineMeal;
using LineUI;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LineSlave.UI
{
    /// <summary>
    /// 饲料设置
    /// </summary>
    public partial class FeedV2 : UserControl
    {
        public FeedV2()
        {
            InitializeComponent();
            // Mono does not grow the AutoSize header to its 15 pt text and then draws none: give it a row's height.
            vFeed.ColumnHeadersHeight = vFeed.RowTemplate.Height;

            initView();
        }


        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Composited painting draws the control and its children double-buffered, which
                // limits flicker while the custom-painted grid cells redraw.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        private void initView()
        {
            vFeed.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("微软雅黑", 15F);
            // Without this the grid would add its own columns for the list item's properties; only
            // the two designer columns, bound through DataPropertyName, are wanted.
            vFeed.AutoGenerateColumns = false;
        }

        private void loadData()
        {
            var list = LineApi.GetFeedList();
            // Clearing the binding first makes the grid drop the previous source before binding
            // the new list.
            vFeed.DataSource = null;
            vFeed.DataSource = list;

            var series = vChart.Series[0];

            // Points are rebuilt in list order, so point i matches grid row i; the click handler
            // relies on this when it updates Points at the current row's index.
            series.Points.Clear();
            foreach (var item in list)
            {
                series.Points.AddXY(item.Day, item.Weight);
            }
        }

        private void Feed_Load(object sender, EventArgs e)
        {
            try
            {
                loadData();
            }
            catch (Exception)
            {
                Toast.Show("与主机断开连接");
            }
        }

        private void vFeed_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Row -1 is the header row, and column 1 is the Weight button column.
                if (e.RowIndex > -1)
                {
                    if (e.ColumnIndex == 1)
                    {
                        bool isUpdate = false;

                        double weight = 0;

                        // The keypad is set to start at 0 and accept values from 0 to 10000;
                        // ShowDialog blocks until it closes.
                        using var key = new Key();

                        key.SetNum(0);
                        key.SetPlace(0);
                        key.SetMax(10000);
                        key.SetMin(0);
                        // If the keypad is closed any other way, isUpdate stays false and nothing
                        // is sent.
                        key.Ok += (s, w) =>
                        {
                            weight = w;
                            isUpdate = true;
                            key.Close();
                        };
                        key.ShowDialog();

                        if (isUpdate)
                        {
                            if (vFeed.CurrentRow.Index > -1)
                            {
                                // Column 0 holds the Day value that identifies the row. The weight
                                // is cast to int, so an entry of 12.7 is sent as 12.
                                var strerr = LineApi.FeedUpdate(int.Parse(vFeed.Rows[vFeed.CurrentRow.Index].Cells[0].Value.ToString()), (int)weight);
                                // An empty or null result means the update was accepted; only then
                                // are the cell and its point on the curve changed.
                                if (string.IsNullOrEmpty(strerr))
                                {
                                    vFeed.Rows[vFeed.CurrentRow.Index].Cells[1].Value = (int)weight;
                                    // This is correct only while chart points and grid rows share
                                    // the same order, as loadData sets up.
                                    vChart.Series[0].Points[vFeed.CurrentRow.Index].SetValueY((int)weight);
                                    vChart.Invalidate();
                                }
                                else
                                {
                                    LineUI.Toast.Show(strerr);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                Toast.Show("与主机断开连接");
            }
        }

        private void vDefault_Click(object sender, EventArgs e)
        {
            try
            {
                bool isDefault = false;
                using Choose ch = new Choose();
                ch.SetMessage("确定重置？");
                // The same modal pattern as the keypad: the reset happens only if OK set the flag
                // before the dialog closed.
                ch.OK += () =>
                {
                    isDefault = true;
                    ch.Close();
                };
                ch.ShowDialog();

                if (isDefault)
                {
                    var strerr = LineApi.FeedDefault();
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        LineUI.Toast.Show(strerr);
                    }
                    else
                    {
                        // Reloading after a successful reset replaces both the grid rows and the
                        // chart points.
                        loadData();
                    }
                }
            }
            catch (Exception)
            {
                Toast.Show("与主机断开连接");
            }
        }

        private void vFeed_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex == 1)
            {
                // Marking the event handled stops the default button drawing, so weight cells are
                // painted as flat blue cells with centered white text and a white border.
                e.Handled = true;
                string buttonValue = e.Value.ToString();
                using (SolidBrush bkgrBrush = new SolidBrush(Color.CornflowerBlue))
                {
                    e.Graphics.FillRectangle(bkgrBrush, e.CellBounds);
                }

                using (SolidBrush foreBrush = new SolidBrush(Color.White))
                {
                    using StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(buttonValue, vFeed.RowTemplate.DefaultCellStyle.Font, foreBrush, e.CellBounds, stringFormat);
                }
                ControlPaint.DrawBorder(e.Graphics, e.CellBounds, Color.White, ButtonBorderStyle.Solid);
            }
        }

        private void vFeed_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing the selection on every change keeps rows from being highlighted. CurrentRow
            // still follows the clicked row, and the click handler reads it.
            vFeed.ClearSelection();
        }
    }
}
