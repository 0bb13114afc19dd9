using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Bingrounder.Tests
{
    /// <summary>
    /// Runs the Bing site's stand-in (stubs/bing.py) on a free port over a folder of images that
    /// the test adds to, and points the program's web requests at it.
    /// </summary>
    public sealed class BingSite : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        private readonly Process _server;
        private readonly string _folder = NewFolder();
        private int _added;

        public BingSite()
        {
            this.Port = FreePort();
            ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(Root, "stubs", "bing.py"), this.Port, this._folder));
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            this._server = Process.Start(start);
            // The request log is read only so that a full pipe never stops the server.
            this._server.BeginErrorReadLine();

            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", this.Port).Close();
                    break;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", this.Port);
        }

        public int Port { get; private set; }

        /// <summary>
        /// Adds a small image that the stand-in names as the image of the day from now on.
        /// </summary>
        public void AddImage(string name)
        {
            string path = Path.Combine(this._folder, name);
            using (Bitmap image = new Bitmap(4, 3))
            {
                image.Save(path, ImageFormat.Jpeg);
            }
            // The newest file by modification time wins, so each one is dated after the last.
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(++this._added));
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        public void Dispose()
        {
            this._server.Kill();
            this._server.Dispose();
        }
    }
}
