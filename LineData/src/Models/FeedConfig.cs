using SqlSugar;
using System.Collections.Generic;

namespace LineData.Models
{
    /// <summary>
    /// 饲喂配置
    /// </summary>
    public class FeedConfig
    {
        /// <summary>
        /// 正常料
        /// </summary>
        public double Normal { get; set; }
        /// <summary>
        /// 妊娠料
        /// </summary>
        public List<double> Pregnant { get; set; }
        /// <summary>
        /// 哺乳料
        /// </summary>
        public List<List<double>> Partum { get; set; }
    }
}
