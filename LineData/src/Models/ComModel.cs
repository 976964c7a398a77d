using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 串口连接配置
    /// </summary>
    [SugarTable("com")]
    public class ComModel
    {
        /// <summary>
        /// 连接Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 连接类型
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ComType { get; set; }

        /// <summary>
        /// 串口模块类型
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int DeviceBrand { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public string Com { get; set; }

        /// <summary>
        /// 内或外
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ComStyle { get; set; }

        /// <summary>
        /// IP
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public string Ip { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int Port { get; set; }

        /// <summary>
        /// 波特率
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int BaudRate { get; set; }
    }
}
