using System;
using System.Linq;
using System.Windows.Forms;
using LineData;

namespace LineSlave.UI
{
    /// <summary>
    /// 猪舍: every pen (field) of every branch of the master, with heads and age.
    /// </summary>
    public class PigpenV2 : UserControl
    {
        private DataGridView vList;

        public PigpenV2()
        {
            vList = PageGrid.Create(this, "猪舍");
            PageGrid.AddColumn(vList, "Branch", "分路");
            PageGrid.AddColumn(vList, "Group", "分路组");
            PageGrid.AddColumn(vList, "Field", "料口");
            PageGrid.AddColumn(vList, "Num", "头数");
            PageGrid.AddColumn(vList, "Age", "日龄");
            Load += PigpenV2_Load;
        }

        private void PigpenV2_Load(object sender, EventArgs e)
        {
            try
            {
                // One row per field, flattened across all branches. A branch whose Group is null
                // makes the whole load throw, leaving the grid empty.
                vList.DataSource = LineApi.GetRun().BranchList.SelectMany(b => b.FieldList.Select(f => new
                {
                    Branch = b.No,
                    Group = b.Group.No,
                    Field = f.No,
                    f.Num,
                    Age = BranchData.GetDay(f.Stage, f.Birthday)
                })).ToList();
            }
            catch (Exception)
            {
            }
        }
    }
}
