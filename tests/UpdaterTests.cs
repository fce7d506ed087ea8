using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    public class UpdaterTests
    {
        private static readonly Assembly updater = typeof(LanlaRio.frmMain).Assembly;

        /// <summary>
        /// Serves the bytes once on 127.0.0.1 at the given port.
        /// </summary>
        private static HttpListener serve(int port, byte[] bytes)
        {
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            server.BeginGetContext(result =>
            {
                HttpListenerContext context = server.EndGetContext(result);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }, null);
            return server;
        }

        /// <summary>
        /// The text of the first message box that the updater shows, which is then closed.
        /// </summary>
        private static string shown()
        {
            FieldInfo text = null;
            Form box = null;
            for (int i = 0; i < 200 && box == null; i++)
            {
                Thread.Sleep(50);
                box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)) != null);
            }
            Assert.NotNull(box);
            // The message box is a form of the Windows Forms runtime under mono, which keeps its text here.
            string shownText = (string)text.GetValue(box);
            box.BeginInvoke(new MethodInvoker(box.Close));
            for (int i = 0; i < 200 && Application.OpenForms.Cast<Form>().Contains(box); i++)
                Thread.Sleep(50);
            return shownText;
        }

        [Fact]
        public void updateUnpacksZipIntoCurrentFolderAndDeletesIt()
        {
            string content = Temp.folder();
            File.WriteAllText(Path.Combine(content, "new.txt"), "version 2");
            string zip = Path.Combine(Temp.folder(), "update.zip");
            new FastZip().CreateZip(zip, content, false, "");
            int port = Temp.freePort();
            HttpListener server = serve(port, File.ReadAllBytes(zip));
            string folder = Temp.folder();

            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LanlaRio.exe") + "\" scil!update http://127.0.0.1:" + port + "/update.zip") { UseShellExecute = false, WorkingDirectory = folder });
            try
            {
                for (int i = 0; i < 300 && !(File.Exists(Path.Combine(folder, "new.txt")) && !File.Exists(Path.Combine(folder, "upd.zip"))); i++)
                    Thread.Sleep(100);
                Assert.Equal("version 2", File.ReadAllText(Path.Combine(folder, "new.txt")));
                Assert.False(File.Exists(Path.Combine(folder, "upd.zip")));
            }
            finally
            {
                if (!process.HasExited)
                    process.Kill();
                server.Close();
            }
        }

        [Theory]
        [InlineData(new string[0], "Provet integration Updater! Don't remove!")]
        [InlineData(new[] { "other" }, "Provet integration Updater!")]
        public void wrongStartOnlyShowsWhatTheUpdaterIs(string[] args, string text)
        {
            Thread run = new Thread(() => updater.EntryPoint.Invoke(null, new object[] { args }));
            run.Start();
            Assert.Equal(text, shown());
            Assert.True(run.Join(10000));
        }

        [Fact]
        public void failedDownloadOrBrokenZipIsShownAndNothingUnpacked()
        {
            string folder = Temp.folder();
            int port = Temp.freePort();
            HttpListener server = serve(port, new byte[] { 1, 2, 3 });
            // The downloader's answers come on the thread pool. upd.zip and the program to restart
            // are taken from the current folder, which holds no program and stays current, as the
            // restart is tried after the box closes.
            SynchronizationContext.SetSynchronizationContext(null);
            Directory.SetCurrentDirectory(folder);
            // Nothing listens on the first port; the second serves a file that is no zip.
            new LanlaRio.ZipDownloader("http://127.0.0.1:" + Temp.freePort() + "/update.zip", folder);
            string refused = shown();
            new LanlaRio.ZipDownloader("http://127.0.0.1:" + port + "/update.zip", folder);
            string broken = shown();
            server.Close();
            Assert.StartsWith("Update failed: ", refused);
            Assert.StartsWith("Update failed: ", broken);
            // The download's own error is shown, not the unpacking's.
            Assert.NotEqual(refused, broken);
            Assert.Equal(new[] { "upd.zip" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }
    }
}
