/*
 * Runs the updater two ways and checks what it does. The first test zips a file, serves that zip
 * once from a local HttpListener, and starts the executable under mono with the zip's URL. It then
 * polls the working folder until the file is unpacked there and no upd.zip is left. The second
 * test calls the entry point in-process and checks the text of the message box it opens.
 */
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
        /// <summary>
        /// The entry point of this assembly is invoked directly by the second test.
        /// </summary>
        private static readonly Assembly updater = typeof(LanlaRio.frmMain).Assembly;

        [Fact]
        public void updateUnpacksZipIntoCurrentFolderAndDeletesIt()
        {
            string content = Temp.folder();
            File.WriteAllText(Path.Combine(content, "new.txt"), "version 2");
            // The zip goes in its own temp folder so it is not packed into itself.
            string zip = Path.Combine(Temp.folder(), "update.zip");
            new FastZip().CreateZip(zip, content, false, "");
            HttpListener server = new HttpListener();
            int port = Temp.freePort();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Answers only one request, whatever its path, with the zip bytes.
            server.BeginGetContext(result =>
            {
                HttpListenerContext context = server.EndGetContext(result);
                byte[] bytes = File.ReadAllBytes(zip);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }, null);
            string folder = Temp.folder();

            // The working folder starts empty, so any new.txt in it must come from the update.
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LanlaRio.exe") + "\" scil!update http://127.0.0.1:" + port + "/update.zip") { UseShellExecute = false, WorkingDirectory = folder });
            try
            {
                // Waits at most 300 × 100 ms = 30 s.
                for (int i = 0; i < 300 && !(File.Exists(Path.Combine(folder, "new.txt")) && !File.Exists(Path.Combine(folder, "upd.zip"))); i++)
                    Thread.Sleep(100);
                Assert.Equal("version 2", File.ReadAllText(Path.Combine(folder, "new.txt")));
                Assert.False(File.Exists(Path.Combine(folder, "upd.zip")));
            }
            finally
            {
                // Kills a hung updater so it does not outlive the test.
                if (!process.HasExited)
                    process.Kill();
                server.Close();
            }
        }

        [Theory]
        [InlineData(new string[0], "Provet integration Updater! Don't remove!")]
        [InlineData(new[] { "other" }, "Provet integration Updater!")]
        public void wrongStartOnlyShowsWhatTheUpdaterIs(string[] args, string shown)
        {
            // Runs on its own thread because the message box blocks until closed.
            Thread run = new Thread(() => updater.EntryPoint.Invoke(null, new object[] { args }));
            run.Start();
            Form box = null;
            // Waits at most 200 × 50 ms = 10 s for the box.
            for (int i = 0; i < 200 && box == null; i++)
            {
                Thread.Sleep(50);
                box = Application.OpenForms.Cast<Form>().FirstOrDefault();
            }
            Assert.NotNull(box);
            // The message box is a form of the Windows Forms runtime under mono, which keeps its text here.
            Assert.Equal(shown, box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            // The form belongs to the other thread, so it is closed through BeginInvoke; that lets
            // the entry point return, which Join checks.
            box.BeginInvoke(new MethodInvoker(box.Close));
            Assert.True(run.Join(10000));
        }
    }
}
