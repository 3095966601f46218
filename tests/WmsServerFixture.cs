/*
 * Shared xUnit fixture for the WMS tests. It picks a free loopback port and finds
 * stubs/wms_server.py by walking up from the test output folder, then starts the script with
 * python3. It points Common.Appid and Common.BaseUrl at the server and waits until the server
 * accepts connections. Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Cyvalix.WmsWeigh.Models;
using Xunit;

namespace Cyvalix.WmsWeigh.Tests
{
    /// <summary>
    /// Starts stubs/wms_server.py on a free port and points Common at it.
    /// </summary>
    public class WmsServerFixture : IDisposable
    {
        private readonly Process server;

        public WmsServerFixture()
        {
            // Listening on port 0 makes the OS choose a free port, which is read and then released
            // for the server to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "wms_server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dir, "stubs", "wms_server.py")}\" {port}") { UseShellExecute = false });
            Common.Appid = "test";
            Common.BaseUrl = "http://127.0.0.1:" + port;
            // Connects up to 101 times, 100 ms apart. Once i reaches 100 the filter no longer
            // catches, so the last failure escapes and fails the fixture.
            for (var i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            server.Kill();
        }
    }

    /// <summary>
    /// This ties the fixture to every class marked [Collection("WmsServer")], so they all share one
    /// server.
    /// </summary>
    [CollectionDefinition("WmsServer")]
    public class WmsServerCollection : ICollectionFixture<WmsServerFixture> { }
}
