using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LineData;
using Xunit;

// DataManager.Filename is one per process: tests that touch a database run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Line.Tests
{
    /// <summary>
    /// A fresh line3.db in a temp folder, made by DataManager.InitDatabase.
    /// </summary>
    public static class TestDb
    {
        public static string Fresh()
        {
            var dir = Path.Combine(Path.GetTempPath(), "line-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            DataManager.Filename = Path.Combine(dir, "line3.db");
            DataManager.ConnectString = "Data Source = " + DataManager.Filename + "; Version=3;";
            DataManager.InitDatabase();
            return dir;
        }

        /// <summary>
        /// A loopback address on a free port, for the master stand-in's HostApi.
        /// </summary>
        public static string FreeUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return string.Format("http://127.0.0.1:{0}/", port);
        }
    }
}
