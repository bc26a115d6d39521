using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    static class Repo
    {
        // The checkout's root folder (tests/run.sh sets it).
        public static string Root => System.Environment.GetEnvironmentVariable("IXDERIA_ROOT");

        public static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static Process Start(string file, string args, string workDir)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, WorkingDirectory = workDir, RedirectStandardOutput = true, RedirectStandardError = true };
            var p = Process.Start(info);
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }
}
