using System;
using System.Threading;
using LineModel;

namespace LineSlave
{
    /// <summary>
    /// 主机连接: polls the master's state in the background.
    /// </summary>
    public static class ApiManager
    {
        private const int POLL_GAP = 200; //ms
        private static Thread mThread;
        private static volatile bool mRun;

        /// <summary>
        /// 是否连接主机: the last poll succeeded
        /// </summary>
        public static bool IsConnected { get; private set; }

        /// <summary>
        /// 主机状态: replaced as a whole on every poll, never changed in place
        /// </summary>
        public static HostState State { get; private set; }

        public static void Start()
        {
            mRun = true;
            mThread = new Thread(poll) { IsBackground = true };
            mThread.Start();
        }

        public static void Stop()
        {
            mRun = false;
            IsConnected = false;
        }

        private static void poll()
        {
            while (mRun)
            {
                try
                {
                    State = LineApi.GetState();
                    IsConnected = mRun;
                }
                catch (Exception)
                {
                    IsConnected = false;
                }
                Thread.Sleep(POLL_GAP);
            }
        }
    }
}
