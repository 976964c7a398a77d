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
    }
}
