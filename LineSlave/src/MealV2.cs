using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LineSlave.UI
{
    /// <summary>
    /// 分餐方案: the master's meal plans of every tank group.
    /// </summary>
    public class MealV2 : UserControl
    {
        private DataGridView vList;

        public MealV2()
        {
            vList = PageGrid.Create(this, "分餐方案");
            PageGrid.AddColumn(vList, "TankGroupNo", "搅拌组");
            PageGrid.AddColumn(vList, "StartTime", "开始时间");
            PageGrid.AddColumn(vList, "Scale", "水料比");
            PageGrid.AddColumn(vList, "Percent", "浮动量比");
            PageGrid.AddColumn(vList, "DayCount", "每日餐次");
            PageGrid.AddColumn(vList, "Status", "状态");
            Load += MealV2_Load;
        }

        private void MealV2_Load(object sender, EventArgs e)
        {
            // For example, a StartTime of 450 shows as 07:30. Only a Status of 1 reads 开启. A
            // failed call leaves the grid empty.
            try
            {
                // StartTime is minutes of the day.
                vList.DataSource = LineApi.GetMealList().Select(t => new
                {
                    t.TankGroupNo,
                    StartTime = string.Format("{0:00}:{1:00}", t.StartTime / 60, t.StartTime % 60),
                    t.Scale,
                    t.Percent,
                    t.DayCount,
                    Status = t.Status == 1 ? "开启" : "关闭"
                }).ToList();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// 页面表格: the title bar and read-only grid that the list pages share.
    /// </summary>
    internal static class PageGrid
    {
        /// <summary>
        /// The grid is added before the title, so the Top title docks first and the Fill grid takes
        /// only the space below it. Swapping the two Adds hides the grid's top under the title.
        /// </summary>
        public static DataGridView Create(UserControl page, string title)
        {
            // With AutoGenerateColumns off, only columns added through AddColumn appear, and other
            // properties of the bound rows stay hidden.
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoGenerateColumns = false,
                BackgroundColor = Color.White,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                Font = new Font("微软雅黑", 15F)
            };
            grid.RowTemplate.DefaultCellStyle.Font = grid.Font;
            grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            page.Controls.Add(grid);
            page.Controls.Add(new Label
            {
                Text = title,
                Dock = DockStyle.Top,
                Height = 57,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.White,
                Font = new Font("微软雅黑", 18F)
            });
            return grid;
        }

        public static void AddColumn(DataGridView grid, string name, string header)
        {
            // name must match a property of the bound rows exactly, or the column stays blank.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = name, HeaderText = header, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
        }
    }
}
