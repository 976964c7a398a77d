using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 塔罐关系
    /// </summary>
    [SugarTable("tower_tank")]
    public class TowerTankRelation
    {
        /// <summary>
        /// 塔Id
        /// </summary>
        public int TowerId { get; set; }

        /// <summary>
        /// 罐Id
        /// </summary>
        public int TankId { get; set; }
    }
}
