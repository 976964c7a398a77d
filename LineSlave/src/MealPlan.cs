/*
 * Lists the plans of a meal context in a read-only grid. SetContext flattens every plan of every
 * job into a MealPlanItem of display strings and binds the list. The grid's columns come from the
 * designer and match properties through DataPropertyName. Every selection change is cleared, so no
 * row stays highlighted.
 */
using LineData;
using LineModel;
using LineSlave.Controls;
using LineUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using LineMeal;

namespace LineSlave.UI
{
    public   partial class MealPlan : Form
    {
        private LineMeal.MealContext mData;
        /// <summary>
        /// Reused between calls; SetContext clears it before refilling.
        /// </summary>
        List<MealPlanItem> mList = new List<MealPlanItem>();
        public MealPlan()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            // Without this the binding would also generate a column for each MealPlanItem property
            // beside the designer columns.
            vList.AutoGenerateColumns = false;
            // Mono sizes neither the header nor the rows to their text, and draws no text in a band lower than a
            // line of its font: rows with no template height take the 15 pt font's line and padding, the header too.
            vList.ColumnHeadersHeight = vList.RowTemplate.Height;
        }

        private void vBack_Click(object sender, EventArgs e)
        {
            Close();
        }
        private class MealPlanItem
        {
            public string Plan
            {
                get;set;
            }
            public string TankGroupNo
            {
                get; set;
            }
            public string BranchGroupNo
            {
                get; set;
            }
            public string TankNo
            {
                get; set;
            }
            public string BranchNo
            {
                get; set;
            }
            public string TotalWeight
            {
                get; set;
            }
            public string FeedWeight
            {
                get; set;
            }
        }
        public void SetContext(LineMeal.MealContext mealContext)
        {
            mData = mealContext;
            mList.Clear();
            // Numbering runs across all jobs: two plans in the first job and one in the second
            // give 计划1, 计划2 and 计划3.
            int i = 1;
            foreach (var job in mData.JobList)
            {
                foreach (var plan in job.Plans)
                {
                    var item = new MealPlanItem();
                    item.Plan = "计划"+i.ToString();
                    item.TankGroupNo = mData.TankList[job.TankIndex].GroupNo.ToString();
                    // The branch group comes from the first entry of BranchOrder, so each plan
                    // needs at least one branch.
                    item.BranchGroupNo = mData.BranchList[plan.BranchOrder[0]].Group.No.ToString();
                    // Maps branch indexes to branch numbers: BranchOrder [0,2] with branch numbers
                    // 1 and 3 gives "1,3".
                    item.BranchNo = string.Join(",", plan.BranchOrder.Select(t => mData.BranchList[t].No.ToString()));
                    item.TankNo = mData.TankList[job.TankIndex].No.ToString();
                    // Divides the weight by 1000 and formats it with two decimals: 12500 becomes
                    // "12.50KG".
                    item.TotalWeight = string.Format("{0:N}KG", plan.TotalWeight/1000.00d);
                    item.FeedWeight =   string.Format("{0:N}KG", plan.FeedWeight / 1000.00d);
                    mList.Add(item);
                    i++;
                }
            }
            vList.DataSource = mList;
            // Mono does not refit the AllCells columns to the rows the binding adds.
            vList.AutoResizeColumns();
        }

        private void vList_SelectionChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, so no row is ever left selected.
            vList.ClearSelection();
        }
    }
}
