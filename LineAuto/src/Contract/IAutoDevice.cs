namespace LineAuto.Contract
{
    /// <summary>
    /// 控制器代理
    /// </summary>
    public interface IAutoDevice
    {
        /// <summary>
        /// 读取数量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        double GetWeight(int id);
        /// <summary>
        /// 改变设备速度
        /// </summary>
        /// <param name="id">秤id</param>
        /// <param name="speed">速度</param>
        void ChangeSpeed(int id, int speed);
        /// <summary>
        /// 模拟重量
        /// </summary>
        /// <param name="id"></param>
        /// <param name="weight"></param>
        void ImitateWeight(int id, double weight);
        /// <summary>
        /// 打开阀门
        /// </summary>
        /// <param name="id">阀门组id</param>
        /// <param name="num">阀门组号</param>
        bool OpenValve(int id, ushort num);
        /// <summary>
        /// 关闭阀门
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        bool CloseValve(int id, ushort num);
    }
}
