/*
 * Starts stubs/lorberex.py as a python3 process on a free loopback port, with its own temporary
 * folder and a fixed password, and waits until it accepts connections. Tests reach it through Url,
 * queue work requests for it as JSON files, and read back what it recorded from its received
 * folder. Temp supplies ports, fresh folders and paths to repository and test data files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Web.Script.Serialization;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs stubs/lorberex.py on 127.0.0.1 with its own folder, for the tests that talk to the
    /// practice system.
    /// </summary>
    public class Stub : IDisposable
    {
        public const string Password = "clinic";
        public readonly string Folder = Temp.folder();
        public readonly string Url;
        private readonly Process process;

        public Stub()
        {
            int port = Temp.freePort();
            Url = "http://127.0.0.1:" + port + "/";
            // The arguments are, in order, script path, port, folder and password. Both paths are
            // quoted so spaces in them survive.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Temp.repoFile("stubs/lorberex.py") + "\" " + port + " \"" + Folder + "\" " + Password) { UseShellExecute = false });
            // There are up to 100 tries, 100 ms apart, about 10 seconds. The constructor returns
            // on the first connection that succeeds, and it also returns, without error, when none
            // does.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void queue(string json)
        {
            // A GUID file name keeps queued requests from overwriting each other.
            File.WriteAllText(Path.Combine(Folder, "queue", Guid.NewGuid() + ".json"), json);
            Thread.Sleep(20);
        }

        /// <summary>
        /// What the stand-in received for the requisition, parsed from its JSON file.
        /// </summary>
        public Dictionary<string, object> received(string requisition)
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Folder, "received")))
            {
                var sent = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(file));
                // A file that has requisitionID is matched on it, and any other file on
                // requisitionNumber. The first matching file is returned, and null when none
                // matches.
                if (requisition.Equals(sent.ContainsKey("requisitionID") ? sent["requisitionID"] : sent["requisitionNumber"]))
                    return sent;
            }
            return null;
        }

        public void Dispose()
        {
            // Kill ends the python process when the fixture is disposed after its tests.
            process.Kill();
        }
    }

    static class Temp
    {
        public static int freePort()
        {
            // Port 0 lets the system pick an unused loopback port, which is read and then released
            // again.
            TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public static string folder()
        {
            // A GUID in the name gives every call its own empty folder.
            string path = Path.Combine(Path.GetTempPath(), "renlenia-" + Guid.NewGuid());
            Directory.CreateDirectory(path);
            return path;
        }

        public static string repoFile(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test output folder up through its parents until one of them holds
            // name.
            while (!File.Exists(Path.Combine(dir.FullName, name)))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, name);
        }

        public static string data(string name)
        {
            // Data files are read from a data folder beside the test assembly's output.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }
    }
}
