using System;
using System.Linq;
using System.Windows.Forms;
using LineUI;

namespace LineSlave.UI
{
    /// <summary>
    /// 系统设置: the master's settings; tap a row to change its value.
    /// </summary>
    public class SysConfig : UserControl
    {
        private DataGridView vList;

        public SysConfig()
        {
            vList = PageGrid.Create(this, "系统设置");
            PageGrid.AddColumn(vList, "Key", "设置项");
            PageGrid.AddColumn(vList, "Value", "值");
            vList.CellClick += vList_CellClick;
            Load += (s, e) => loadData();
        }

        private void loadData()
        {
            try
            {
                vList.DataSource = LineApi.GetConfig().Select(t => new { t.Key, t.Value }).ToList();
            }
            catch (Exception)
            {
            }
        }

        private void vList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row gives -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Cells[0] and Cells[1] are Key and Value by the order of the AddColumn calls. Value
            // can be null, which Convert.ToString turns into an empty string.
            var key = vList.Rows[e.RowIndex].Cells[0].Value.ToString();
            var value = Convert.ToString(vList.Rows[e.RowIndex].Cells[1].Value);
            using Key k = new Key();
            k.SetTextMode(true, false, value);
            k.TextOk += (w, t) =>
            {
                // The keypad closes before the master is called. The list reloads even when an
                // error is shown, so it always reflects the master's stored value.
                k.Close();
                try
                {
                    var err = LineApi.ConfigUpdate(key, t);
                    if (!string.IsNullOrEmpty(err))
                    {
                        Toast.Show(err);
                    }
                    loadData();
                }
                catch (Exception)
                {
                }
            };
            k.ShowDialog();
        }
    }
}
