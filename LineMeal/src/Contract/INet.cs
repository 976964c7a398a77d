namespace LineMeal.Contract
{
    /// <summary>
    /// 与服务器端的通信接口
    /// </summary>
    public interface INet
    {
        /// <summary>
        /// 更新各设备状态
        /// </summary>
        void UpdateRun();
        /// <summary>
        /// 上传历史记录
        /// </summary>
        /// <param name="history">历史数据</param>
        void UploadHistory(string history);
        /// <summary>
        /// 上传日志信息
        /// </summary>
        /// <param name="log"></param>
        void UploadLog(string log);

        /// <summary>
        /// 强制服务器端更新配置
        /// </summary>
        void UpdateConfig();
    }
}
