using SqlSugar;

namespace LineData
{
    public partial class OptData : DataBase
    {
        public const int TYPE_START = 0;//启动
        public const int TYPE_STOP = 1;//停止

        /// <summary>
        /// Same 0 and 1 values as TYPE_*, so the field determines meaning.
        /// </summary>
        public const int ACTION_OPEN = 0;//单元打开
        public const int ACTION_CLOSE = 1;//单元关闭

        /// <summary>
        /// 新数据库的步骤表
        /// </summary>
        public static void Init()
        {
        }
    }

    /// <summary>
    /// 步骤类别（设备）
    /// </summary>
    public enum OptType
    {
        Device = 0,
    }

    /// <summary>
    /// 打开关闭操作，与 ACTION_OPEN/ACTION_CLOSE 同值
    /// </summary>
    public enum OptAction
    {
        On = OptData.ACTION_OPEN,
        Off = OptData.ACTION_CLOSE,
    }
}
