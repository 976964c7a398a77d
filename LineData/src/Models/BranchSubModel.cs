/*
 * Maps the branch_sub table onto the inherited BranchModel columns; SubClone fills a fresh
 * instance through the inherited MakeClone.
 */
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 分支路操作类
    /// </summary>
    [SugarTable("branch_sub")]
    public class BranchSubModel: BranchModel
    {
        /// <summary>
        /// 克隆
        /// </summary>
        public BranchSubModel SubClone()
        {
            BranchSubModel r = new BranchSubModel();
            this.MakeClone(r);
            return r;
        }
    }
}
