using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LineSlave.UI
{
    /// <summary>
    /// 分餐历史: the master's meal history, newest first, one page at a time.
    /// </summary>
    public class HistoryV2 : UserControl
    {
        private const int PAGE_SIZE = 15;
        private DataGridView vList;
        private Label vPage;
        private int mPage = 1;
        private int mCount;

        public HistoryV2()
        {
            vList = PageGrid.Create(this, "分餐历史");
            PageGrid.AddColumn(vList, "CreateTime", "时间");
            PageGrid.AddColumn(vList, "Num", "头数");
            PageGrid.AddColumn(vList, "FeedWeight", "饲料(g)");
            PageGrid.AddColumn(vList, "TotalWeight", "下料总量(g)");
            PageGrid.AddColumn(vList, "Weight", "实际下料(g)");
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 57 };
            vPage = new Label { Location = new Point(300, 14), AutoSize = true, ForeColor = Color.White, Font = new Font("微软雅黑", 15F) };
            bottom.Controls.Add(newButton("上一页", 11, (s, e) => loadPage(mPage - 1)));
            bottom.Controls.Add(newButton("下一页", 160, (s, e) => loadPage(mPage + 1)));
            bottom.Controls.Add(vPage);
            Controls.Add(bottom);
            Load += (s, e) => loadPage(1);
        }

        private Button newButton(string text, int x, EventHandler click)
        {
            var btn = new Button
            {
                Text = text,
                Location = new Point(x, 12),
                Size = new Size(142, 33),
                BackColor = Color.DodgerBlue,
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("微软雅黑", 12F)
            };
            btn.Click += click;
            return btn;
        }

        private void loadPage(int page)
        {
            // Ceiling of mCount / PAGE_SIZE, at least 1: for example, 31 rows give 3 pages and 0
            // rows give 1.
            int pages = Math.Max(1, (mCount + PAGE_SIZE - 1) / PAGE_SIZE);
            // Before the first load mCount is 0, so any page of 1 or more passes. After that,
            // pages past the last are refused, and pages below 1 are always refused.
            if (page < 1 || (mCount > 0 && page > pages))
            {
                return;
            }
            try
            {
                var data = LineApi.GetHistory(page, PAGE_SIZE);
                // mPage and mCount change only after GetHistory returns, so a failed call leaves
                // the current page, grid and label as they were.
                mPage = page;
                mCount = data.Count;
                vList.DataSource = data.List;
                // Recomputed from the fresh count, so the total follows rows added or removed on
                // the master.
                vPage.Text = string.Format("第{0}/{1}页", mPage, Math.Max(1, (mCount + PAGE_SIZE - 1) / PAGE_SIZE));
            }
            catch (Exception)
            {
            }
        }
    }
}
