using LineData.Models;

namespace LineMeal.Contract
{
    /// <summary>
    /// 设备能力接口
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// 获取称重数据
        /// </summary>
        /// <param name="id">秤ID</param>
        /// <returns></returns>
        double GetWeight(int id);

        /// <summary>
        /// 调整变频速度
        /// </summary>
        /// <param name="id">变频Id</param>
        /// <param name="speed">速度</param>
        void ChangeSpeed(int id, int speed);

        /// <summary>
        /// 变频是否故障
        /// </summary>
        /// <param name="id">变频Id</param>
        /// <returns></returns>
        bool IsVltError(int id);

        /// <summary>
        /// 调整称重
        /// </summary>
        /// <param name="id"></param>
        /// <param name="weight"></param>
        void ImitateWeight(int id, double weight);

        /// <summary>
        /// 开启行车
        /// </summary>
        /// <param name="tower">行车数据</param>
        /// <returns>返回开启的结果</returns>
        bool OpenTower(TowerModel tower);

        /// <summary>
        /// 关闭行车
        /// </summary>
        /// <param name="tower">行车数据</param>
        /// <returns>返回关闭的结果</returns>
        bool CloseTower(TowerModel tower);

        /// <summary>
        /// 打开阀门
        /// </summary>
        /// <param name="id">阀门Id</param>
        /// <returns>返回打开的结果</returns>
        bool OpenValve(int id, ushort num);

        /// <summary>
        /// 停止变频
        /// </summary>
        /// <param name="id">变频Id</param>
        /// <returns></returns>
        bool StopInverter(int id);

        /// <summary>
        /// 关闭阀门
        /// </summary>
        /// <param name="id">阀门Id</param>
        /// <returns>返回关闭的结果</returns>
        bool CloseValve(int id, ushort num);

        /// <summary>
        /// 更新支路信息
        /// </summary>
        void CheckBranch(bool toClose = false);

        /// <summary>
        /// 更新提液罐信息
        /// </summary>
        void CheckAscent();

        /// <summary>
        /// 获取高低液位
        /// </summary>
        /// <param name="id"></param>
        /// <param name="aHigh"></param>
        /// <param name="aLow"></param>
        /// <param name="bHigh"></param>
        /// <param name="bLow"></param>
        void GetHighLow(int id, out bool aHigh, out bool aLow, out bool bHigh, out bool bLow);

        /// <summary>
        /// 开启称重数据采集
        /// </summary>
        /// <param name="tankIndex"></param>
        void OpenGather(int tankIndex);

        /// <summary>
        /// 关闭称重数据采集
        /// </summary>
        /// <param name="tankIndex"></param>
        void CloseGather(int tankIndex);

        /// <summary>
        /// 获取流量数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="rate"></param>
        /// <param name="flow"></param>
        void GetFlow(int id, out double rate, out double flow);
    }
}
