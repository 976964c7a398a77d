using LineData;
using Newtonsoft.Json;
using LineAuto.Strategy;
using LineAuto.Contract;

namespace LineAuto
{
    /// <summary>
    /// The numbers are stated explicitly, so existing values must not be renumbered.
    /// </summary>
    public enum AutoKind
    {
        /// <summary>
        /// 做发酵
        /// </summary>
        MakeFerment = 0,
        /// <summary>
        /// 加液
        /// </summary>
        FillPipe = 1,
        /// <summary>
        /// 排假
        /// </summary>
        CleanOut = 2,
        /// <summary>
        /// 测试
        /// </summary>
        Test = 3
    }
}
